// The two levels' scenes, built as objects: each object is named after the field that it fills
// (with the panel's prefix where two panels share a field name). Art is left blank.
using System;
using UnityEngine;

/// <summary>
/// Meni and Igra build levels 0 and 1 for Engine.Start. Each runs right after the load clears the
/// scene, so every object and panel here is built fresh on each load.
/// </summary>
public static class Sceni {
	/// <summary>
	/// Counts the buttons placed in the current level. Each Dugme takes the next x, so the menu
	/// puts DugmePlay at (10, -20), DugmeLeader at (11, -20) and so on.
	/// </summary>
	static int mesto;

	/// <summary>
	/// Page names such as display.php are appended to this directly, so a HIGHSCORES value must end
	/// with a slash.
	/// </summary>
	static string Server => Environment.GetEnvironmentVariable("HIGHSCORES") ?? "http://127.0.0.1:5080/testigrice/";

	/// <summary>
	/// In the stub, the GameObject constructor adds the object to the scene. A null parent leaves
	/// it top-level, and aktivan false creates it hidden.
	/// </summary>
	static GameObject O(string ime, GameObject roditelj = null, bool aktivan = true) {
		var g = new GameObject(ime);
		g.transform.parent = roditelj?.transform;
		g.SetActive(aktivan);
		return g;
	}

	/// <summary>A tappable object: a collider at a position of its own.</summary>
	static GameObject Dugme(string ime, GameObject roditelj = null) {
		var g = O(ime, roditelj);
		g.AddComponent<Collider>();
		// Buttons sit one unit apart, and Physics.Raycast only accepts centres within 0.5 in x and
		// y, so a tap at a button's own position hits that button alone. The position is set after
		// parenting, so it is a world position whatever the parent is.
		g.transform.position = new Vector3(10 + mesto++, -20, 0);
		return g;
	}

	static TextMesh Tekst(string ime, GameObject roditelj = null) => O(ime, roditelj).AddComponent<TextMesh>();

	/// <summary>
	/// Panels start inactive, so their behaviours get no Start or Update until the game shows them.
	/// </summary>
	static T Panel<T>(string ime) where T : Component, new() => O(ime, null, false).AddComponent<T>();

	/// <summary>
	/// KeepOut removes the template and its children from the scene, so Find, show, taps and the
	/// frame loop never see it. Only the clones that Instantiate makes enter the scene.
	/// </summary>
	static GameObject Prefab(GameObject g) {
		Engine.KeepOut(g);
		return g;
	}

	static GameObject Loptica<T>(string ime) where T : Component, new() {
		var g = O(ime);
		g.AddComponent<MeshFilter>();
		g.AddComponent<Renderer>();
		g.AddComponent<Collider>();
		g.AddComponent<T>();
		return Prefab(g);
	}

	/// <summary>
	/// Index i holds boja(i+1), so boja1 is at 0 and boja6 at 5. Meni and Igra each build their own
	/// set.
	/// </summary>
	static GameObject[] Loptice() => new[] { Loptica<boja1>("boja1"), Loptica<boja2>("boja2"), Loptica<boja3>("boja3"), Loptica<boja4>("boja4"), Loptica<boja5>("boja5"), Loptica<boja6>("boja6") };

	/// <summary>
	/// A leaderboard row template with two text children and a picture child. Prefab keeps all
	/// three out of the scene too.
	/// </summary>
	static GameObject Red(string ime) {
		var g = O(ime);
		Tekst("BrojPoena", g);
		Tekst("ImeIJesen", g);
		O("SlikaPrijatelja", g).AddComponent<Renderer>();
		return Prefab(g);
	}

	static GameObject Kupovina(string ime) {
		// The three buttons carry the Buy. prefix, so the buy panel's Yes, No and close buttons
		// differ by name from those of the rate and submit panels.
		var b = Panel<BuyKontroler>(ime);
		b.DugmeYes = Dugme("Buy.DugmeYes", b.gameObject);
		b.DugmeNo = Dugme("Buy.DugmeNo", b.gameObject);
		b.DugmeIksic = Dugme("Buy.DugmeIksic", b.gameObject);
		return b.gameObject;
	}

	static Texture Slika(string ime) => new Texture { name = ime };

	/// <summary>Level 0: the menu.</summary>
	public static void Meni() {
		mesto = 0;
		// The store stub addresses its purchase answer to the active object named Kupi through
		// GameObject.Find, so this object must keep that name and stay active.
		var kupi = O("Kupi").AddComponent<Kupi>();
		var u = O("Uvod").AddComponent<Uvod>();
		u.DugmePlay = Dugme("DugmePlay");
		u.DugmeLeader = Dugme("DugmeLeader");
		u.DugmeChallenge = Dugme("DugmeChallenge");
		u.DugmeSoundOn = Dugme("DugmeSoundOn");
		u.DugmeSoundOff = Dugme("DugmeSoundOff");
		u.DugmeMoreGames = Dugme("DugmeMoreGames");
		u.DugmeTutorial = Dugme("DugmeTutorial");
		u.DugmeUnlimited = Dugme("DugmeUnlimited");
		u.BrojSijalica = Tekst("BrojSijalica");
		u.Vreme = Tekst("Vreme");
		u.HolderZaTekstove = O("HolderZaTekstove");
		u.HolderZaSijalice = O("HolderZaSijalice");
		u.UkljucenaSijalica = O("UkljucenaSijalica", u.HolderZaSijalice);
		u.getbulbsplane = O("getbulbsplane");
		u.atlas = new Material();
		u.pozadina = new Material();
		u.atlastekstura = Slika("atlastekstura");
		u.pozadinateksura = Slika("pozadinateksura");
		u.atlasfree = Slika("atlasfree");
		u.pozadinafree = Slika("pozadinafree");
		// The same panel object serves as the menu's HolderUnlimited and as Kupi's BuyHolder.
		u.HolderUnlimited = kupi.BuyHolder = Kupovina("HolderUnlimited");

		var l = Panel<LeaderBoardKontroler>("HolderLeader");
		u.HolderLeader = l.gameObject;
		l.DugmeBack = Dugme("Leader.DugmeBack", l.gameObject);
		l.rezprefab = Red("rezprefab");
		l.rezCustomPrefab = Red("rezCustomPrefab");
		l.HolderRez = O("HolderRez", l.gameObject);
		// The friends list and its marker start hidden, and the global ones shown.
		l.HolderCustomRez = O("HolderCustomRez", l.gameObject, false);
		l.DugmeFriends = Dugme("DugmeFriends", l.gameObject);
		// Each of these leaderboard buttons gets a mesh of its own; DeloviTestovi reads its uv
		// after the behaviour is gone.
		l.DugmeFriends.AddComponent<MeshFilter>();
		l.DugmeFriends.AddComponent<DugmeCustom>();
		l.DugmeGlobal = Dugme("DugmeGlobal", l.gameObject);
		l.DugmeGlobal.AddComponent<MeshFilter>();
		l.DugmeGlobal.AddComponent<DugmeGlobal>();
		l.DugmeSlicicaFr = O("DugmeSlicicaFr", l.gameObject, false);
		l.DugmeSlicicaGl = O("DugmeSlicicaGl", l.gameObject);
		l.highpoeni = Tekst("highpoeni", l.gameObject);
		l.highime = Tekst("highime", l.gameObject);
		l.highscoreURL = Server + "display.php";
		l.customhighURL = Server + "displaycustom.php";

		var b = Panel<BirajKomb>("HolderChallenge");
		u.HolderChallenge = b.gameObject;
		// Named dugmiciboje0 to dugmiciboje5. Igra reuses these names, which causes no clash
		// because each load clears the scene.
		for (int i = 0; i < 6; i++) b.dugmiciboje[i] = Dugme("dugmiciboje" + i, b.gameObject);
		b.prefabovi = Loptice();
		b.sendchallenge = Dugme("sendchallenge", b.gameObject);
		b.backspace = Dugme("backspace", b.gameObject);
		b.ParentZaChallKomb = O("ParentZaChallKomb", b.gameObject).transform;
		// Set after parenting, so this is a world position of (0, 20).
		b.ParentZaChallKomb.position = new Vector3(0, 20, 0);
		// Get3Bulbs and the menu's getbulbsplane are the same object, as are the tutorial's and
		// the menu's HolderZaTekstove further down.
		b.Get3Bulbs = u.getbulbsplane;

		var t = Panel<Tutorial>("HolderTutorijal");
		u.HolderTutorijal = t.gameObject;
		// Only the first tutorial page is visible at the start.
		t.Tutorial1 = O("Tutorial1", t.gameObject);
		t.Tutorial2 = O("Tutorial2", t.gameObject, false);
		t.Tutorial3 = O("Tutorial3", t.gameObject, false);
		t.DugmeBack = Dugme("Tutorial.DugmeBack", t.gameObject);
		t.DugmeForw = Dugme("DugmeForw", t.gameObject);
		t.HolderZaTekstove = u.HolderZaTekstove;

		var risiver = O("Risiver").AddComponent<Risiver>();
		risiver.slika = O("slika", risiver.gameObject);
		risiver.slika.AddComponent<Renderer>();
		O("HSController").AddComponent<HSController>();
	}

	/// <summary>
	/// Prefixing every part with ime keeps the two end panels' buttons apart for taps by name, for
	/// example YouWon.DugmeContinue against YouLost.DugmeContinue. Both panels share the lit bulb
	/// and the buy panel that are passed in.
	/// </summary>
	static YouWon Kraj(string ime, GameObject sijalica, GameObject kupovina) {
		var y = Panel<YouWon>(ime);
		y.iksic = Dugme(ime + ".iksic", y.gameObject);
		y.DugmeContinue = Dugme(ime + ".DugmeContinue", y.gameObject);
		y.Vreme = Tekst(ime + ".Vreme", y.gameObject);
		y.BrojSijalica = Tekst(ime + ".BrojSijalica", y.gameObject);
		y.Score = Tekst(ime + ".Score", y.gameObject).gameObject;
		y.UkljucenaSijalica = sijalica;
		y.DugmeBuy = Dugme(ime + ".DugmeBuy", y.gameObject);
		y.HolderBuy = kupovina;
		return y;
	}

	/// <summary>Level 1: the game.</summary>
	public static void Igra() {
		mesto = 0;
		var kupi = O("Kupi").AddComponent<Kupi>();
		var g = O("Galavana").AddComponent<Galavana>();
		var tatko = O("Tatko");
		tatko.transform.position = new Vector3(0, -5, 0);
		g.Tatko = tatko.transform;
		g.TatkoLinija = new Transform[8];
		for (int i = 0; i < 8; i++) {
			g.TatkoLinija[i] = O("TatkoLinija" + i, tatko).transform;
			g.TatkoLinija[i].localPosition = new Vector3(0, -1.3f + 1.98f * i, 0);
		}
		g.ParentZaTackice = O("ParentZaTackice").transform;
		g.prefabovi = Loptice();
		g.namestu = Tekst("namestu");
		g.vanmesta = Tekst("vanmesta");
		g.skor = Tekst("skor");
		g.CrnaTackaPrefab = Prefab(O("CrnaTacka"));
		g.BelaTackaPrefab = Prefab(O("BelaTacka"));
		g.TatkoZaKombinaciju = O("TatkoZaKombinaciju");
		g.HolderSijalice = O("HolderSijalice");
		g.UkljucenaS = O("UkljucenaS", g.HolderSijalice);
		g.IskljucenaS = O("IskljucenaS", g.HolderSijalice, false);
		g.Provera = O("Provera");
		g.KrajHolder = O("KrajHolder", null, false);
		g.ChallengeHolder = O("ChallengeHolder", null, false);
		g.DugmeOK = Dugme("DugmeOK", tatko);
		g.DugmeOK.transform.localPosition = new Vector3(-3.06f, -1.3f, 0);
		g.DugmeOK.SetActive(false);
		g.DugmePauza = Dugme("DugmePauza");

		var kupovina = kupi.BuyHolder = Kupovina("HolderBuy");
		var won = Kraj("YouWon", g.UkljucenaS, kupovina);
		var lost = Kraj("YouLost", g.UkljucenaS, kupovina);
		g.YouWon = won.gameObject;
		g.YouLost = lost.gameObject;
		// The score texts are the TextMesh components of the two panels' Score objects.
		g.poeniWon = won.Score.GetComponent<TextMesh>();
		g.poeniLost = lost.Score.GetComponent<TextMesh>();

		var p = Panel<Pauza>("HolderPauza");
		g.HolderPauza = p.gameObject;
		p.iksic = Dugme("Pauza.iksic", p.gameObject);
		p.DugmeResume = Dugme("DugmeResume", p.gameObject);
		// These names repeat the menu's sound and more-games buttons, which is fine because each
		// load clears the scene.
		p.DugmeSoundOn = Dugme("DugmeSoundOn", p.gameObject);
		p.DugmeSoundOff = Dugme("DugmeSoundOff", p.gameObject);
		p.DugmeEndGame = Dugme("DugmeEndGame", p.gameObject);
		p.DugmeMoreGames = Dugme("DugmeMoreGames", p.gameObject);

		var r = Panel<RateGame>("HolderRate");
		g.HolderRate = r.gameObject;
		r.DugmeYes = Dugme("Rate.DugmeYes", r.gameObject);
		r.DugmeNo = Dugme("Rate.DugmeNo", r.gameObject);
		r.DugmeIksic = Dugme("Rate.DugmeIksic", r.gameObject);
		r.YouWon = g.YouWon;
		r.Tekst = O("Tekst", r.gameObject);
		r.TekstPro = O("TekstPro", r.gameObject);

		var s = Panel<SubmitScore>("HolderSubmitScore");
		g.HolderSubmitScore = s.gameObject;
		s.DugmeYes = Dugme("Submit.DugmeYes", s.gameObject);
		s.DugmeNo = Dugme("Submit.DugmeNo", s.gameObject);
		s.DugmeIksic = Dugme("Submit.DugmeIksic", s.gameObject);
		s.YouLost = g.YouLost;
		s.addScoreURL = Server + "addscore.php?";

		g.Tabla = O("Tabla");
		g.Tabla.AddComponent<Animation>();
		for (int i = 0; i < 6; i++) {
			g.dugmiciboje[i] = Dugme("dugmiciboje" + i);
			g.dugmiciboje[i].AddComponent<MeshFilter>();
			var boja = g.dugmiciboje[i].AddComponent<SkriptaZaBoje>();
			// Button i takes the 256 by 256 tile at x 256 i, y 1792. For i = 1 the test expects uv
			// (0.125, 0.875) to (0.25, 1).
			boja.pocetnaX = 256 * i;
			boja.pocetnaY = 1792;
			boja.velicinaX = boja.velicinaY = 256;
		}
		var tajmer = O("Tajmer").AddComponent<Tajmer>();
		// The countdown text sits on the Tajmer object itself, so the test reads it under that
		// name.
		tajmer.vremetext = tajmer.gameObject.AddComponent<TextMesh>();
		tajmer.GameOverHolder = O("GameOver", null, false);
	}
}
