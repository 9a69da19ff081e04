// The start: loads the menu, runs frames and passes typed commands in, as the host does.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main() {
		Pokreni();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && Komanda(line)) {
		}
	}

	/// <summary>Registers the two levels, loads the menu and lets half a second pass.</summary>
	public static void Pokreni() {
		Engine.Start(Sceni.Meni, Sceni.Igra);
		Engine.Run(0.5);
	}

	/// <summary>Runs one command and lets game time pass; false once the program ends.</summary>
	public static bool Komanda(string line) {
		var w = line.Trim().Split(' ', 2);
		var arg = w.Length > 1 ? w[1] : "";
		switch (w[0]) {
			case "tap":
				var xy = arg.Split(' ');
				if (xy.Length == 2) {
					Engine.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					break;
				}
				var o = GameObject.Find(arg);
				if (o == null) {
					Console.WriteLine("no active object " + arg);
					return true;
				}
				Engine.Tap(o.transform.position.x, o.transform.position.y);
				break;
			case "back":
				Engine.Escape();
				break;
			case "pause":
				Engine.Pause();
				break;
			case "type":
				Engine.Type(arg);
				break;
			case "send":
				var m = arg.Split(' ', 3);
				if (m.Length < 2 || m[1] == "Kupljeno") {
					Console.WriteLine("refused: send OBJECT METHOD [TEXT]; purchases are answered by the store");
					return true;
				}
				Engine.SendMessage(m[0], m[1], m.Length > 2 ? m[2] : "");
				break;
			case "wait":
				Engine.Run(double.Parse(arg, CultureInfo.InvariantCulture));
				return !Engine.quit;
			case "show":
				foreach (var g in Engine.ActiveObjects) {
					var p = g.transform.position;
					var t = g.GetComponent<TextMesh>();
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}){3}", g.name, p.x, p.y, t == null ? "" : " \"" + t.text + "\""));
				}
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap NAME | tap X Y | back | pause | type TEXT | send OBJECT METHOD [TEXT] | wait SECONDS | show | quit");
				return true;
		}
		Engine.Run(0.5);
		return !Engine.quit;
	}
}
