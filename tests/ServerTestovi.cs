/*
 * Checks the leaderboards, the Facebook user data and score submission against the local HTTP
 * server that Igrac starts. Strana calls that server directly to seed scores or read them back,
 * while the game reaches it through the HIGHSCORES address. The seeded global scores are very
 * large, so they lead the table, and only the first two rows are compared.
 */
using System;
using System.Net.Http;
using UnityEngine;
using Xunit;
using static Testovi.Igrac;

namespace Testovi {
	/// <summary>Leaderboards, the Facebook user and score submission, against the score
	/// server stand-in.</summary>
	public class ServerTestovi {
		/// <summary>
		/// Waits on the request with Result because the test methods are synchronous.
		/// </summary>
		static string Strana(string strana) => new HttpClient().GetStringAsync(Server + strana).Result;

		[Fact]
		public void GlobalnaTabelaPokazujePoslateRezultate() {
			Strana("addscore.php?name=Prvi&score=900002&fbid=0");
			Strana("addscore.php?name=Drugi&score=900001&fbid=0");
			Pocni(("high", 1234));
			Igraj("tap DugmeLeader");
			Assert.Equal("1234", Tekst("highpoeni"));
			Assert.Equal("Player", Tekst("highime"));
			Assert.Equal(new[] { "Prvi", "Drugi" }, Tekstovi("ImeIJesen")[..2]);
			Assert.Equal(new[] { "900002", "900001" }, Tekstovi("BrojPoena")[..2]);
			Igraj("tap Leader.DugmeBack");
			Assert.False(Vidi("HolderLeader"));

			// HIGHSCORES is pointed at port 9 only for the restart and set back right after it.
			// The tap still fails, so the menu must take the address when it starts.
			Environment.SetEnvironmentVariable("HIGHSCORES", "http://127.0.0.1:9/testigrice/");
			Ponovo();
			Environment.SetEnvironmentVariable("HIGHSCORES", Server);
			Assert.Contains("There was an error getting the high score", Igraj("tap DugmeLeader"));
			// When the request fails, every ImeIJesen text is left null.
			Assert.All(Tekstovi("ImeIJesen"), ime => Assert.Null(ime));
			Igraj("back");
			Assert.False(Vidi("HolderLeader"));
		}

		[Fact]
		public void TabelaPrijatelja() {
			Strana("addscore.php?name=A&score=10&fbid=prijatelj1");
			Strana("addscore.php?name=B&score=30&fbid=prijatelj2");
			Pocni();
			Assert.Contains("activity: facebook(1)", Igraj("tap DugmeLeader", "tap DugmeFriends"));
			Igraj("send HolderLeader IDprijatelja prijatelj1", "send HolderLeader ImePrijatelja Ana",
				"send HolderLeader IDprijatelja prijatelj2", "send HolderLeader ImePrijatelja Aleksandra Karadjordjevic",
				"send HolderLeader KrajCitanjaPrijatelja x");
			Assert.Equal(new[] { "30", "10" }, Tekstovi("BrojPoena"));
			// Friends are ordered by score, highest first, and names are cut to 14 characters, so
			// "Aleksandra Karadjordjevic" becomes "Aleksandra Kar".
			Assert.Equal(new[] { "Aleksandra Kar", "Ana" }, Tekstovi("ImeIJesen"));
			Igraj("tap DugmeGlobal");
			Assert.True(Vidi("HolderRez"));
			Assert.False(Vidi("HolderCustomRez"));
			// The friends list is loaded only once, so a second Friends tap does not ask facebook
			// again.
			Assert.DoesNotContain("facebook(1)", Igraj("tap DugmeFriends"));
		}

		[Fact]
		public void FacebookKorisnik() {
			Pocni();
			Igraj("send Risiver GetUserID 4242", "send Risiver GetUserName Milica");
			Assert.Equal("4242", PlayerPrefs.GetString("fbid"));
			Assert.NotNull(GameObject.Find("slika").renderer.material.mainTexture);
			// SetujFBID replaces the saved fbid, and the leaderboard shows the GetUserName value
			// as the player's name.
			Igraj("send Risiver SetujFBID 77", "tap DugmeLeader");
			Assert.Equal("77", PlayerPrefs.GetString("fbid"));
			Assert.Equal("Milica", Tekst("highime"));
		}

		[Fact]
		public void SlanjeRezultata() {
			Pocni(("skor", 7001));
			Izgubi();
			// The first Yes, with no name saved, asks for one. The typed name is saved as fbname
			// and sent along with 7001.
			Igraj("tap Submit.DugmeYes", "type Vesna", "tap Submit.DugmeYes");
			Assert.True(Vidi("YouLost"));
			Assert.Equal("Vesna", PlayerPrefs.GetString("fbname"));
			Assert.Contains("Vesna|7001", Strana("display.php"));

			Pocni(("skor", 7002));
			Igraj("send Risiver GetUserName Zoran");
			Izgubi();
			// fbid is sent as 0 until GetUserID has provided one.
			Assert.Contains("name=Zoran&score=7002&fbid=0", Igraj("tap Submit.DugmeYes"));
			Pocni(("skor", 7003));
			Igraj("send Risiver GetUserID 555", "send Risiver GetUserName Zoran");
			Izgubi();
			Assert.Contains("name=Zoran&score=7003&fbid=555", Igraj("tap Submit.DugmeYes"));

			// Each way of refusing submission must leave the loss panel showing.
			foreach (var ne in new[] { "tap Submit.DugmeNo", "tap Submit.DugmeIksic", "back" }) {
				Pocni(("skor", 1));
				Izgubi();
				Igraj(ne);
				Assert.True(Vidi("YouLost"));
			}
		}
	}
}
