/*
 * Client for a line-based TCP protocol. Connect opens the socket, and every public method sends
 * its own name (via CallerMemberName) plus an optional argument as one line, then blocks for one
 * reply line. Connect must run first, since reader and writer stay null until then.
 */
using System; // for Exception, Convert
using System.Globalization; // for CultureInfo
using System.IO; // for StreamReader, StreamWriter
using System.Net.Sockets; // for TcpClient
using System.Runtime.CompilerServices; // for CallerMemberName

namespace ControllerNet
{
	public class Controller
	{
		StreamReader reader;
		StreamWriter writer;

		public void Connect(string server, int port)
		{
			NetworkStream stream = new TcpClient(server, port).GetStream();
			reader = new StreamReader(stream);
			// AutoFlush makes each request leave at once; otherwise Call could block on ReadLine
			// while its request sits in the buffer.
			writer = new StreamWriter(stream) { AutoFlush = true };
		}

		/// <summary>
		/// The reply parses as a double, and the cast truncates any fraction.
		/// </summary>
		public int CreateRobot() => (int)Call();
		public void SetName(string name) => Call(name);
		public void SetOwner(string owner) => Call(owner);
		public double GetMoney() => Call();
		public void PurchaseEngine(string part) => Call(part);
		public void PurchaseSensor(string part) => Call(part);
		public void PurchaseBattery(string part) => Call(part);
		public void PurchaseTurret(string part) => Call(part);
		public void PurchaseWeapon(string part) => Call(part);
		public void PurchaseSolarPanel(string part) => Call(part);
		public void EnterSimulation() => Call();
		public void SetThrottle(double throttle) => Call(throttle);
		public double GetOrientation() => Call();
		public void SetDesiredOrientation(double orientation) => Call(orientation);
		public double GetSensorOrientation() => Call();
		public void SetDesiredSensorOrientation(double orientation) => Call(orientation);
		public void SetDesiredTurretOrientation(double orientation) => Call(orientation);
		public double GetWeaponCharge() => Call();
		public void FireWeapon() => Call();

		// one request line and one reply line a call
		double Call(object argument = null, [CallerMemberName] string method = null)
		{
			// With no argument, Convert.ToString gives an empty string, so Trim drops the trailing
			// space, e.g. "FireWeapon".
			writer.WriteLine((method + " " + Convert.ToString(argument, CultureInfo.InvariantCulture)).Trim());
			string reply = reader.ReadLine() ?? throw new Exception("The server closed the connection");
			// The appended space lets a bare "OK" pass but rejects a reply such as "OKAY".
			if (!(reply + " ").StartsWith("OK ")) {
				throw new Exception(reply);
			}
			// "OK 12.5" gives 12.5, and a bare "OK" gives 0.
			return reply == "OK" ? 0 : double.Parse(reply.Substring(3), CultureInfo.InvariantCulture);
		}
	}
}
