using System; // for Console, Exception, STAThread
using ControllerNet; // for Controller

namespace SimpleRobotNet
{
	class SimpleRobot
	{
		//..........................................................
		//
		//	Main()
		//
		//..........................................................

		[STAThread]
		static void Main(string[] args)
		{
			// Any failure, from bad arguments through connecting or buying, ends the program after
			// printing only the message.
			try
			{
				string server = "localhost";

				// process arguments
				if (args.Length % 2 != 0) {
					// Rejecting an odd count here means args[i+1] in the loop below always exists.
					throw new Exception("Expected an even number of arguments");
				}

				// Arguments are read as option/value pairs, so only "/s host" is accepted.
				for (int i = 0; i < args.Length; i += 2) {
					if (args[i] == "/s") {
						// If /s is given more than once, the last value wins.
						server = args[i+1];
					} else {
						throw new Exception("Invalid argument " + args[i]);
					}
				}

				// create the netorked controller, connect to server, and create a new robot over the network
				Controller controller = new Controller();
				// The port is fixed and only the host can be changed from the command line.
				controller.Connect(server, 9386);

				int id = controller.CreateRobot();
				Console.WriteLine("Robot ID is {0}", id);

				// set robot name and owner
				controller.SetName("Dumb Robot C#");
				controller.SetOwner("Alex");
				Console.WriteLine("Robot has ${0} to spend on equipment",
					controller.GetMoney());
				
				// purchase equipment
				controller.PurchaseEngine("Engine.2.50");
				controller.PurchaseSensor("Sensor.10.60.40");
				controller.PurchaseBattery("Battery.50");
				controller.PurchaseTurret("Turret.60.50");
				controller.PurchaseWeapon("Weapon.2.4.2.3");
				controller.PurchaseSolarPanel("SolarPanel.1");
				Console.WriteLine("Robot has ${0} remaining after purchasing equipment",
					controller.GetMoney());

				// enter the simulaition
				controller.EnterSimulation();

				// set the robot to a good speed
				controller.SetThrottle(100.0);

				// inform about stopping
				Console.WriteLine("\nUse ctrl+C to stop\n");

				// turn in one direction and fire
				while (true) {
					// turn body around
					controller.SetDesiredOrientation(
						controller.GetOrientation() + Math.PI / 2.0);

					// wiggle sensor around
					controller.SetDesiredSensorOrientation(
						controller.GetSensorOrientation() + Math.PI / 2.0);

					// series of ugly waves for the turret
					controller.SetDesiredTurretOrientation(
						30.0
						* Math.Pow(Math.Sin(DateTime.Now.Ticks / 5000000.0), 3)
						* Math.PI / 180.0);

					// fire if the weapon is charged
					if (controller.GetWeaponCharge() >= 100.0) {
						controller.FireWeapon();
					}
				}
			} catch (Exception e) {
				Console.WriteLine("An exception occurred: {0}", e.Message);
			}
		}
	}
}
