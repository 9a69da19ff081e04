using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Testovi {
	/// <summary>Plays the example as a player does: its start, then typed commands.</summary>
	static class Igrac {
		static StringWriter izlaz;
		public static readonly string Server;

		static Igrac() {
			Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
			var slobodan = new TcpListener(IPAddress.Loopback, 0);
			slobodan.Start();
			var port = ((IPEndPoint)slobodan.LocalEndpoint).Port;
			slobodan.Stop();
			ScoreServer.Start("http://127.0.0.1:" + port);
			Server = "http://127.0.0.1:" + port + "/testigrice/";
			Environment.SetEnvironmentVariable("HIGHSCORES", Server);
		}

		/// <summary>Clears the saved state, saves the given values and starts; gives what was printed.</summary>
		public static string Pocni(params (string kljuc, int vrednost)[] sacuvano) {
			PlayerPrefs.DeleteAll();
			foreach (var s in sacuvano) PlayerPrefs.SetInt(s.kljuc, s.vrednost);
			return Ponovo();
		}

		/// <summary>Starts again with the saved state as it is.</summary>
		public static string Ponovo() {
			izlaz = new StringWriter();
			Console.SetOut(izlaz);
			Program.Pokreni();
			return izlaz.ToString();
		}

		/// <summary>Types the commands; gives what they printed.</summary>
		public static string Igraj(params string[] komande) {
			int pre = izlaz.ToString().Length;
			foreach (var k in komande) Program.Komanda(k);
			return izlaz.ToString().Substring(pre);
		}

		/// <summary>Level 1 with the code from the menu (a challenge), then a line of guesses.</summary>
		public static void Izazov(string kod) { Igraj("send Uvod PrimaChallenge " + kod); }

		public static void Linija(string boje) {
			foreach (var b in boje) Igraj("tap dugmiciboje" + b);
			Igraj("tap DugmeOK");
		}

		/// <summary>Wins a game on line 1 with the code 0123 and waits for the end panel.</summary>
		public static void Pobedi() {
			Izazov("0123");
			Linija("0123");
			Igraj("wait 2.5");
		}

		/// <summary>Loses a game: eight wrong lines against the code 0000.</summary>
		public static void Izgubi() {
			Izazov("0000");
			for (int i = 0; i < 8; i++) Linija("1111");
			Igraj("wait 6");
		}

		public static bool Vidi(string ime) => GameObject.Find(ime) != null;
		public static string Tekst(string ime) => GameObject.Find(ime).GetComponent<TextMesh>().text;
		public static string[] Tekstovi(string ime) => Engine.ActiveObjects.Where(g => g.name == ime).Select(g => g.GetComponent<TextMesh>().text).ToArray();
		public static string[] Deca(string ime) => GameObject.Find(ime).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name).ToArray();
	}
}
