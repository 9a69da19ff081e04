/*
 * Checks the level 0 menu: the first-start state, how a lost game uses up sijalice and how vreme
 * later restores them, starting a game, sound, the tutorial pages, buying, sending and receiving a
 * challenge, other games, and the back key. Platform calls can only be seen as printed "activity:"
 * lines returned by Pocni, Ponovo and Igraj, so the tests assert on that text. PlayerPrefs
 * survives Ponovo, so a test can edit vreme, sijalice or volume and then restart to see how the
 * menu reads them.
 */
using System;
using UnityEngine;
using Xunit;
using static Testovi.Igrac;

namespace Testovi {
	/// <summary>The menu (level 0).</summary>
	public class MeniTestovi {
		[Fact]
		public void PrviStartImaPetZivotaZvukIReklame() {
			// inicijalizacija is printed on every program start, including a later Ponovo, but not
			// when a game returns to the menu.
			Assert.Contains("activity: inicijalizacija", Pocni());
			Assert.Equal("x5", Tekst("BrojSijalica"));
			Assert.Equal("FULL", Tekst("Vreme"));
			Assert.Equal(1, AudioListener.volume);
			Assert.True(Vidi("DugmeSoundOn"));
			var povratak = Igraj("tap DugmePlay", "tap DugmePauza", "tap DugmeEndGame");
			Assert.DoesNotContain("inicijalizacija", povratak);
			Assert.Equal("x5", Tekst("BrojSijalica"));
			Assert.Contains("activity: inicijalizacija", Ponovo());
		}

		[Fact]
		public void IzgubljenaIgraUzimaZivotDoObnove() {
			Pocni();
			Izgubi();
			Igraj("tap YouLost.iksic");
			Assert.Equal("x4", Tekst("BrojSijalica"));
			// The countdown starts at 24 hours when a game is lost, so a moment later it reads
			// 23h:59m: followed by 50 to 59 seconds.
			Assert.Matches(@"^23h:59m:5\ds$", Tekst("Vreme"));
			// A vreme one second in the past counts as expired, so the restart brings back x5 and
			// FULL.
			PlayerPrefs.SetString("vreme", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
			Ponovo();
			Assert.Equal("x5", Tekst("BrojSijalica"));
			Assert.Equal("FULL", Tekst("Vreme"));
			PlayerPrefs.SetInt("sijalice", 0);
			PlayerPrefs.SetString("vreme", DateTime.Now.AddDays(1).ToBinary().ToString());
			Ponovo();
			// With no sijalice and a vreme still ahead, Play's collider is off, and tapping it
			// leaves the program on level 0.
			Assert.False(GameObject.Find("DugmePlay").collider.enabled);
			Assert.False(Vidi("UkljucenaSijalica"));
			Igraj("tap DugmePlay");
			Assert.Equal(0, Application.loadedLevel);
		}

		[Fact]
		public void PlayPokreceIgru() {
			Pocni();
			// ObustaviReklame must be the very first thing Play prints.
			Assert.StartsWith("activity: ObustaviReklame", Igraj("tap DugmePlay"));
			Assert.Equal(1, Application.loadedLevel);
		}

		[Fact]
		public void ZvukSePamtiUMenijuIgriIPauzi() {
			Pocni();
			Igraj("tap DugmeSoundOn");
			Assert.Equal(0, AudioListener.volume);
			Ponovo();
			Assert.True(Vidi("DugmeSoundOff"));
			// Volume is forced back to 1 here, so the 0 seen on level 1 must come from the saved
			// setting and not from the current volume.
			AudioListener.volume = 1;
			Igraj("tap DugmePlay");
			Assert.Equal(0, AudioListener.volume);
			// The off button in pause turns sound back on and saves zvuk as 1.
			Igraj("tap DugmePauza", "tap DugmeSoundOff");
			Assert.Equal(1, AudioListener.volume);
			Assert.Equal(1, PlayerPrefs.GetInt("zvuk"));
		}

		[Fact]
		public void TutorijalIdeNapredINazad() {
			Pocni();
			Igraj("tap DugmeTutorial");
			Assert.True(Vidi("Tutorial1"));
			Assert.False(Vidi("HolderZaTekstove"));
			// Two forward taps from Tutorial1 reach Tutorial3, and a third tap closes the tutorial
			// and brings back HolderZaTekstove.
			Igraj("tap DugmeForw", "tap DugmeForw");
			Assert.True(Vidi("Tutorial3"));
			Igraj("tap DugmeForw");
			Assert.False(Vidi("HolderTutorijal"));
			Assert.True(Vidi("HolderZaTekstove"));
			Igraj("tap DugmeTutorial");
			Assert.True(Vidi("Tutorial1"));
			Igraj("tap Tutorial.DugmeBack");
			Assert.False(Vidi("HolderTutorijal"));
			// Closing with back on page 2 still resets the tutorial: reopening it does not show
			// Tutorial2.
			Igraj("tap DugmeTutorial", "tap DugmeForw", "back");
			Assert.False(Vidi("HolderTutorijal"));
			Igraj("tap DugmeTutorial");
			Assert.False(Vidi("Tutorial2"));
		}

		[Fact]
		public void KupovinaBezPlacanjaOstajeBesplatna() {
			Pocni();
			Assert.Contains("activity: KlikNaKupi", Igraj("tap DugmeUnlimited", "tap Buy.DugmeYes"));
			Assert.False(Vidi("HolderUnlimited"));
			// While AndroidJavaObject.paid is false, the Kupljeno message prints refused, and
			// inapp stays 0 through every way of closing the panel.
			Assert.Contains("refused", Igraj("send Kupi Kupljeno x"));
			foreach (var zatvori in new[] { "tap Buy.DugmeNo", "tap Buy.DugmeIksic", "back" }) {
				Igraj("tap DugmeUnlimited", zatvori);
				Assert.False(Vidi("HolderUnlimited"));
			}
			Assert.True(Vidi("DugmeUnlimited"));
			Assert.Equal(0, PlayerPrefs.GetInt("inapp"));

			// With paid set, Yes completes the purchase at once. The Unlimited button goes away,
			// x100 shows and Uvod's atlas texture becomes atlastekstura.
			AndroidJavaObject.paid = true;
			Igraj("tap DugmeUnlimited", "tap Buy.DugmeYes");
			Assert.False(Vidi("DugmeUnlimited"));
			Assert.Equal("x100", Tekst("BrojSijalica"));
			Assert.Equal("atlastekstura", GameObject.Find("Uvod").GetComponent<Uvod>().atlas.mainTexture.name);
		}

		[Fact]
		public void IzazovPrijateljaSaCetiriBoje() {
			Pocni();
			Igraj("tap DugmeChallenge", "tap dugmiciboje2", "tap dugmiciboje4", "tap dugmiciboje0");
			// Three colours are not enough, so nothing is sent.
			Assert.DoesNotContain("Challenge(", Igraj("tap sendchallenge"));
			// Tapping the placed boja5(Clone), which came from button 4, frees its slot. The next
			// colour fills that gap first, which gives the sent order 2, 5, 0, 1.
			Igraj("tap boja5(Clone)", "tap dugmiciboje5", "tap dugmiciboje1");
			Assert.Contains("activity: Challenge(2, 5, 0, 1)", Igraj("tap sendchallenge"));
			Igraj("back", "tap DugmeChallenge");
			Assert.False(Vidi("boja6(Clone)"));
			// After one colour and backspace, neither the panel nor boja4(Clone) from button 3 is
			// visible.
			Igraj("tap dugmiciboje3", "tap backspace");
			Assert.False(Vidi("HolderChallenge"));
			Assert.False(Vidi("boja4(Clone)"));

			// Two PoslaoChallenge messages bring sijalice to 8, and the panel closes each time.
			// Kraj then prints facebook(2).
			Igraj("tap DugmeChallenge", "send HolderChallenge PoslaoChallenge x", "tap DugmeChallenge", "send HolderChallenge PoslaoChallenge x");
			Assert.Equal(8, PlayerPrefs.GetInt("sijalice"));
			Assert.False(Vidi("getbulbsplane"));
			Assert.False(Vidi("HolderChallenge"));
			Assert.Contains("activity: facebook(2)", Igraj("tap DugmeChallenge", "send HolderChallenge Kraj x"));
		}

		[Fact]
		public void PrimljenIzazovDajeKodIgre() {
			Pocni();
			// A two-digit code throws and leaves the menu on level 0. A four-digit code starts
			// level 1, with each hidden colour one above its digit: 5310 gives boja6, boja4,
			// boja2, boja1.
			Assert.Contains("Exception", Igraj("send Uvod PrimaChallenge 12"));
			Assert.Equal(0, Application.loadedLevel);
			Izazov("5310");
			Assert.Equal(new[] { "boja6(Clone)", "boja4(Clone)", "boja2(Clone)", "boja1(Clone)" }, Deca("TatkoZaKombinaciju"));
			Assert.Equal(0, PlayerPrefs.GetInt("challenge"));
		}

		[Fact]
		public void DrugeIgreIzMenijaIPauze() {
			Pocni();
			Assert.Contains("activity: MoreApps", Igraj("tap DugmeMoreGames"));
			Assert.Contains("activity: MoreApps", Igraj("tap DugmePlay", "tap DugmePauza", "tap DugmeMoreGames"));
		}

		[Fact]
		public void DrugiEscapeUMenijuZatvaraProgram() {
			Pocni();
			Assert.Contains("activity: ObustaviReklame", Igraj("back"));
			// The first back prints ObustaviReklame and does not quit. The second back makes
			// Komanda return false.
			Assert.False(Engine.quit);
			Assert.False(Program.Komanda("back"));
		}
	}
}
