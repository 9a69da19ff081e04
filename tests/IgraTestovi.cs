/*
 * Drives level 1 through the Igrac helpers and checks what the scene shows: how a guessed line is
 * scored, the win and loss panels, pause, going to the background, and the rate prompt. Each test
 * begins with Pocni, which wipes PlayerPrefs and restarts. Saved values such as skor, pobede or
 * sijalice therefore come only from its arguments or from PlayerPrefs calls made partway through a
 * test. Every check finds objects by name through Vidi, Tekst and Deca, so renaming a scene object
 * breaks these tests.
 */
using System;
using UnityEngine;
using Xunit;
using static Testovi.Igrac;

namespace Testovi {
	/// <summary>The game (level 1).</summary>
	public class IgraTestovi {
		[Fact]
		public void LinijaDajeCrneIBeleTacke() {
			Pocni();
			// Izazov sends the code 0123 to Uvod, which fixes the hidden code and makes the
			// scoring and the points below predictable.
			Izazov("0123");
			Igraj("tap dugmiciboje0", "tap dugmiciboje2", "tap dugmiciboje1");
			Assert.False(Vidi("DugmeOK"));
			// OK stays hidden after three colours and appears only after the fourth.
			Igraj("tap dugmiciboje4");
			Assert.True(Vidi("DugmeOK"));
			// After this tap by screen coordinates the line has to count as incomplete again, so
			// one more colour is needed before OK shows.
			Igraj("tap -0.14 -6.3");
			Assert.False(Vidi("DugmeOK"));
			Igraj("tap dugmiciboje2", "tap DugmeOK");
			// Against the code 0123 this line must give one colour in place and two out of place,
			// drawn as one CrnaTacka and then two BelaTacka clones.
			Assert.Equal("1", Tekst("namestu"));
			Assert.Equal("2", Tekst("vanmesta"));
			Assert.Equal(new[] { "CrnaTacka(Clone)", "BelaTacka(Clone)", "BelaTacka(Clone)" }, Deca("ParentZaTackice"));
			// Button 5 appears as boja6(Clone), which is the same shift by one seen in the menu
			// challenge test.
			Igraj("tap dugmiciboje5");
			Assert.Equal(new[] { "boja6(Clone)" }, Deca("TatkoLinija1"));
		}

		[Fact]
		public void PobedaDajePoeneKojiOstajuUSledecojIgri() {
			Pocni();
			Izazov("0123");
			Linija("0123");
			// After one second the win panel is not up yet, but it is after 2.5 seconds in all,
			// the same wait Pobedi uses.
			Igraj("wait 1");
			Assert.False(Vidi("YouWon"));
			Igraj("wait 1.5");
			// With an empty saved score, a win on the first line is expected to give 2700, and
			// Continue must carry it into skor.
			Assert.Equal("2700", Tekst("YouWon.Score"));
			Igraj("tap YouWon.DugmeContinue");
			Assert.Equal("2700", Tekst("skor"));
		}

		[Fact]
		public void RatePanelNaDrugojPobediNajvisePetPuta() {
			// brojprikaza starts at 4, so exactly one more showing of the rate panel is allowed.
			// The later reset of pobede to 1 makes the second win look like the first, so only the
			// showing count differs.
			Pocni(("pobede", 1), ("brojprikaza", 4));
			Pobedi();
			Assert.True(Vidi("HolderRate"));
			PlayerPrefs.SetInt("pobede", 1);
			Ponovo();
			Pobedi();
			Assert.False(Vidi("HolderRate"));
			Assert.True(Vidi("YouWon"));
		}

		[Fact]
		public void Poraz() {
			Pocni();
			Izgubi();
			Assert.True(Vidi("YouLost"));
			Assert.Equal("0", Tekst("YouLost.Score"));
			// One loss lowers sijalice from the five a fresh start shows, as x5, to 4.
			Assert.Equal(4, PlayerPrefs.GetInt("sijalice"));
			Assert.True(Vidi("IskljucenaS"));
			Assert.False(Vidi("UkljucenaS"));

			// With a nonzero saved skor, a loss offers score submission, copies the score into
			// high and sets skor back to 0.
			Pocni(("skor", 50));
			Izgubi();
			Assert.True(Vidi("HolderSubmitScore"));
			Assert.Equal(50, PlayerPrefs.GetInt("high"));
			Assert.Equal(0, PlayerPrefs.GetInt("skor"));
		}

		[Fact]
		public void PauzaZaustavljaVremeIKrajKostaZivot() {
			Pocni(("skor", 100));
			Izazov("0000");
			Igraj("tap DugmePauza");
			Assert.True(Vidi("HolderPauza"));
			Assert.Equal(0, Time.timeScale);
			Igraj("tap DugmeResume");
			Assert.False(Vidi("HolderPauza"));
			Assert.Equal(1, Time.timeScale);
			// back opens the pause panel here, and its iksic button must close it.
			Igraj("back", "tap Pauza.iksic");
			Assert.False(Vidi("HolderPauza"));
			Linija("1111");
			// Ending a started game from pause returns to level 0, costs one sijalice (x4) and
			// clears the saved skor of 100.
			Igraj("back", "tap DugmeEndGame");
			Assert.Equal(0, Application.loadedLevel);
			Assert.Equal("x4", Tekst("BrojSijalica"));
			Assert.Equal(0, PlayerPrefs.GetInt("skor"));
		}

		[Fact]
		public void AplikacijaUPozadini() {
			Pocni();
			Igraj("tap DugmePlay");
			// Sending the app to the background must print reklame2 and open the pause panel, and
			// back then prints ObustaviReklame.
			Assert.Contains("activity: reklame2", Igraj("pause"));
			Assert.True(Vidi("HolderPauza"));
			Assert.Contains("activity: ObustaviReklame", Igraj("back"));
		}

		[Fact]
		public void KrajnjiPaneli() {
			Pocni();
			Pobedi();
			Assert.Equal("x5", Tekst("YouWon.BrojSijalica"));
			Assert.Equal("FULL", Tekst("YouWon.Vreme"));
			// The first back leaves the win panel but stays on level 1. The second back returns to
			// the menu.
			Assert.Contains("activity: ObustaviReklame", Igraj("back"));
			Assert.Equal(1, Application.loadedLevel);
			Igraj("back");
			Assert.Equal(0, Application.loadedLevel);

			Izazov("0000");
			PlayerPrefs.SetInt("sijalice", 1);
			// vreme is stored as the text of DateTime.ToBinary. With one sijalice left and a time
			// one day ahead, the loss shows x0 and a countdown just under 24 hours.
			PlayerPrefs.SetString("vreme", DateTime.Now.AddDays(1).ToBinary().ToString());
			for (int i = 0; i < 8; i++) Linija("1111");
			Assert.Contains("activity: reklame2", Igraj("wait 6"));
			Assert.Equal("x0", Tekst("YouLost.BrojSijalica"));
			Assert.StartsWith("23h:59m:", Tekst("YouLost.Vreme"));
			Igraj("tap YouLost.DugmeBuy");
			Assert.True(Vidi("HolderBuy"));
			Igraj("tap Buy.DugmeIksic", "tap YouLost.DugmeContinue");
			Assert.Equal(0, Application.loadedLevel);
		}

		[Fact]
		public void OcenaIgre() {
			Pocni(("pobede", 1));
			Pobedi();
			// Yes only prints RateGame. The reward comes when HolderRate gets the Rate message:
			// sijalice ends at 8 and rateovao at 1.
			Assert.Contains("activity: RateGame", Igraj("tap Rate.DugmeYes"));
			Igraj("send HolderRate Rate x");
			Assert.Equal(8, PlayerPrefs.GetInt("sijalice"));
			Assert.Equal(1, PlayerPrefs.GetInt("rateovao"));
			Assert.True(Vidi("YouWon"));
			Assert.False(Vidi("HolderRate"));
			// Each way of turning the prompt down must leave the win panel showing.
			foreach (var ne in new[] { "tap Rate.DugmeNo", "tap Rate.DugmeIksic", "back" }) {
				Pocni(("pobede", 1));
				Pobedi();
				Igraj(ne);
				Assert.True(Vidi("YouWon"));
			}
		}
	}
}
