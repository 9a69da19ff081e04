/*
 * These tests drive the game through Testovi.Igrac's helpers, which start the menu and pass host
 * commands in. They then check mesh uv values set from the atlas, the level timer's countdown, and
 * the SHA-1 that HSController computes and prints.
 */
using UnityEngine;
using Xunit;
using static Testovi.Igrac;

namespace Testovi {
	/// <summary>The components.</summary>
	public class DeloviTestovi {
		static Vector2[] Uv(GameObject g) => g.GetComponent<MeshFilter>().mesh.uv;

		[Fact]
		public void PlociceAtlasa() {
			Pocni();
			Izazov("2222");
			var loptica = GameObject.Find("boja3(Clone)");
			Assert.Null(loptica.GetComponent<boja3>());
			Assert.Equal(new[] { new Vector2(0.25f, 0.125f), new Vector2(0.375f, 0.125f), new Vector2(0.25f, 0.25f), new Vector2(0.375f, 0.25f) }, Uv(loptica));
			var dugme = GameObject.Find("dugmiciboje1");
			Assert.Null(dugme.GetComponent<SkriptaZaBoje>());
			Assert.Equal(new Vector2(0.125f, 0.875f), Uv(dugme)[0]);
			Assert.Equal(new Vector2(0.25f, 1f), Uv(dugme)[3]);
			Igraj("back", "tap DugmeEndGame", "tap DugmeLeader");
			Assert.Null(GameObject.Find("DugmeGlobal").GetComponent<DugmeGlobal>());
			Assert.Equal(new Vector2(0.46f, 0.37f), Uv(GameObject.Find("DugmeGlobal"))[3]);
			Assert.Equal(new Vector2(0.46f, 0.16f), Uv(GameObject.Find("DugmeFriends"))[3]);
		}

		[Fact]
		public void TajmerOdbrojava() {
			Pocni();
			Igraj("tap DugmePlay");
			Assert.Equal("200", Tekst("Tajmer"));
			// wait runs whole 0.05 s frames and, unlike the other commands, adds no extra half
			// second.
			Igraj("wait 199");
			Assert.Equal("1", Tekst("Tajmer"));
			Assert.False(Vidi("GameOver"));
			Igraj("wait 2");
			Assert.True(Vidi("GameOver"));
		}

		[Fact]
		public void HSControllerIspisujeSha1() {
			Assert.Contains("sha1 : 45bef2b9709ecec38766f984106d24bea6fb5ec5", Pocni());
			Assert.Equal("45bef2b9709ecec38766f984106d24bea6fb5ec5", HSController.GetSHA1HashString("opremdobro"));
		}
	}
}
