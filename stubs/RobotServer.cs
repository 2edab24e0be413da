// Stand-in for the robot simulation server, not the real one: it fights no battle.
using System.Net; // for IPAddress
using System.Net.Sockets; // for TcpListener

TcpListener listener = new(IPAddress.Loopback, 9386);
listener.Start();
int lastId = 0;
while (true) {
	Stream stream = listener.AcceptTcpClient().GetStream();
	new Thread(() => {
		try { Serve(new(stream), new(stream) { AutoFlush = true }); } catch (IOException) { } // the robot was stopped
	}).Start();
}

void Serve(StreamReader reader, StreamWriter writer)
{
	Dictionary<string, string> kept = new();
	int id = 0, money = 0;
	DateTime fired = DateTime.Now;
	while (reader.ReadLine() is string line) {
		string call = line.Split(' ')[0], part = line.Substring(call.Length).Trim(), reply = "OK";
		// a part costs the sum of the numbers in its name
		int cost = part.Split('.').Sum(word => int.TryParse(word, out int number) ? number : 0);
		if (call == "CreateRobot") {
			reply = "OK " + (id = Interlocked.Increment(ref lastId));
			money = 1000;
			fired = DateTime.Now;
		} else if (call.StartsWith("Purchase") && cost > money) {
			reply = "Not enough money for " + part;
		} else if (call.StartsWith("Purchase")) {
			money -= cost;
		} else if (call == "FireWeapon") {
			fired = DateTime.Now;
		} else if (call == "GetMoney") {
			reply = "OK " + money;
		} else if (call == "GetWeaponCharge") {
			// whole percent: no decimal point goes out
			reply = "OK " + Math.Min(100, (int)(DateTime.Now - fired).TotalMilliseconds / 10);
		} else if (call.StartsWith("Get")) {
			// the robot turns at once
			reply = "OK " + kept.GetValueOrDefault(call.Replace("Get", "SetDesired"), "0");
		} else {
			kept[call] = part;
		}
		writer.WriteLine(reply);
		if (!call.StartsWith("Get") && !call.StartsWith("SetDesired")) {
			Console.WriteLine("Robot {0}: {1} -> {2}", id, line, reply);
		}
	}
}
