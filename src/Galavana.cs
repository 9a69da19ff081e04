/*
 * Runs one code-breaking round. Start picks a hidden four-color combination, either a stored
 * challenge or random colors. The player fills four slots per row with color buttons, and OK
 * submits the row to KrajLinije. KrajLinije counts exact and color-only matches, draws black and
 * white pegs, and starts Won on four exact hits. After eight rows without a win, Update starts
 * Lost. Score, high score, win count and bulbs persist in PlayerPrefs. Escape, the pause button
 * and app pause open the pause holder and save in "klik" whether OK has been clicked.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SocialPlatforms;


public class Galavana : MonoBehaviour 
{
	public Transform Tatko;
	/// <summary>
	/// TatkoLinija[indekslinija] is the parent for the current row's balls, and indekslinija
	/// advances once per submitted row.
	/// </summary>
	public Transform[] TatkoLinija;
	public Transform ParentZaTackice;
	
	GameObject tackica;
	
	public GameObject[] dugmiciboje = new GameObject[6];
	public GameObject[] prefabovi = new GameObject[6];
	
	/// <summary>
	/// KrajLinije overwrites matched entries with 200, so this array holds the guess only until
	/// submission.
	/// </summary>
	int[] boje = new int[4];
	int indekslinija = 0;
	/// <summary>
	/// iznakipoz counts right color in the right place; samoznak counts right color elsewhere. Both
	/// are reset after each row.
	/// </summary>
	int iznakipoz = 0;
	int samoznak = 0;
	int[] kombinacija = new int[4];
	/// <summary>
	/// temp is a working copy of kombinacija, so matches can be marked with 100 without losing the
	/// secret.
	/// </summary>
	int[] temp = new int[4];
	public TextMesh namestu;
	public TextMesh vanmesta;
	public TextMesh skor;
	int poeni = 0;
	
	GameObject[] Zabrisanje = new GameObject[4];
	Vector3[] pozicije = new Vector3[] {new Vector3(-1.72f,0f,0f),new Vector3(-0.14f,0f,0f),new Vector3(1.43f,0f,0f),new Vector3(3f,0f,0f)};
	bool[] postavljeno = new bool[4];
	
	
	public GameObject CrnaTackaPrefab;
	public GameObject BelaTackaPrefab;
	int brtackica;
	public GameObject TatkoZaKombinaciju;
	GameObject LopticaKomb;
	public GameObject YouWon;
	public GameObject YouLost;
	public TextMesh poeniWon;
	public TextMesh poeniLost;
	public GameObject Tabla;
	public GameObject UkljucenaS;
	public GameObject IskljucenaS;
	public GameObject Provera;
	
	int g = 0;
	
	
	
	/// <summary>
	/// Peg layout: first peg at (tackica1x, tackica1y). The small offsets place pegs within a 2x2
	/// group, and razlikavelikay is the row spacing, which the OK button also uses.
	/// </summary>
	private float tackica1y = -6.6f;
	private float razlikamalay = 0.75f;
	
	
	private float tackica1x = -3.24f;
	private float razlikavelikay = 1.98f;
	private float razlikamalax = 0.77f;
	bool jednom = false;
	
	/// <summary>
	/// Stays true until Won or Lost starts, so only one ending coroutine ever runs.
	/// </summary>
	bool kraj = true;
	
	 
	
	public GameObject KrajHolder;
	public GameObject ChallengeHolder;
	
	
	public GameObject DugmeOK;
	
	
	bool Kliknuto = false;
	
	public GameObject DugmePauza;
	public GameObject HolderPauza;
	
	
	public GameObject HolderRate;
	public GameObject HolderSijalice;
	public GameObject HolderSubmitScore;
	
	void Start () 
	{
		// Sound is on only when "zvuk" is 1; a missing key reads as 0 and mutes.
		if(PlayerPrefs.GetInt("zvuk") == 1)
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
		if(PlayerPrefs.HasKey("skor"))
		{
			poeni = PlayerPrefs.GetInt("skor");
			skor.text = poeni.ToString();
		}
		else
		{
			PlayerPrefs.SetInt("skor",0);
			skor.text = "0";
		}
		
			// A pending challenge uses the stored boja1 to boja4 once. It then clears the flag and
			// stores random colors, so a reload does not replay it. Range(0,6) gives 0 to 5,
			// matching the six prefabs.
			if(PlayerPrefs.HasKey("challenge"))
			{
				if(PlayerPrefs.GetInt("challenge") == 1)
				{
					kombinacija[0] = PlayerPrefs.GetInt("boja1");
					kombinacija[1] = PlayerPrefs.GetInt("boja2");
					kombinacija[2] = PlayerPrefs.GetInt("boja3");
					kombinacija[3] = PlayerPrefs.GetInt("boja4");
					
					
					PlayerPrefs.SetInt("challenge",0);
					PlayerPrefs.SetInt("boja1",UnityEngine.Random.Range(0,6));
					PlayerPrefs.SetInt("boja2",UnityEngine.Random.Range(0,6));
					PlayerPrefs.SetInt("boja3",UnityEngine.Random.Range(0,6));
					PlayerPrefs.SetInt("boja4",UnityEngine.Random.Range(0,6));
				}
				else
				{
					for(int i = 0 ; i < 4; i++)
					{
						kombinacija[i] = UnityEngine.Random.Range(0,6);
					}	
				}
			}
			else
			{
				for(int i = 0 ; i < 4; i++)
				{
					kombinacija[i] = UnityEngine.Random.Range(0,6);
				}
			}
			
		
		
		

		for(int i = 0; i < 4; i++)
		{
			// Secret balls are spaced 1.58 apart from x = -0.55; for example, i = 3 gives x =
			// 4.19.
			LopticaKomb = Instantiate(prefabovi[kombinacija[i]],new Vector3(-0.55f+i*1.58f,9.93f,0f),Quaternion.identity) as GameObject;
			LopticaKomb.transform.parent = TatkoZaKombinaciju.transform;
		}
		
		
		GameObject.Find ("Kupi").SendMessage("Obustavi");
		
		PlayerPrefs.SetInt("izdruge",1);
	}
	
	
	void Reklame2()
	{
		//Hvatanje context-u
		using(var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
			using(var context = pluginClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				//Poziv funkcije koja se nalazi u dodatom klasu
				context.Call("reklame2");
			}
        }
			
	}
	
	
	
	void OnApplicationPause()
	{
		// When no result, rate or submit panel is showing, non-purchasers get "reklame2", and
		// onAppPause is set so the next Escape is consumed. Unlike Escape and the pause button,
		// this does not set timeScale to 0.
		if(!YouWon.activeSelf && !YouLost.activeSelf && !HolderRate.activeSelf && !HolderSubmitScore.activeSelf)
		{
			if(PlayerPrefs.GetInt("inapp")!=1)
			{
				onAppPause = true;
				Reklame2();
			}
			
			if(Kliknuto)
			{
				PlayerPrefs.SetInt("klik",1);
			}
			else
			{
				PlayerPrefs.SetInt("klik",0);
			}
			
			
			HolderPauza.SetActive(true);
			
		}
	}

	/// <summary>
	/// Set when an app pause showed ads. The next Escape clears it and calls Obustavi instead of
	/// opening the pause holder.
	/// </summary>
	private bool onAppPause = false;
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!YouWon.activeSelf && !YouLost.activeSelf && !HolderRate.activeSelf && !HolderSubmitScore.activeSelf)
			{

				if(!onAppPause)
				{
					Time.timeScale = 0f;
					
					if(Kliknuto)
					{
						PlayerPrefs.SetInt("klik",1);
					}
					else
					{
						PlayerPrefs.SetInt("klik",0);
					}
				
				
					HolderPauza.SetActive(true);
				}
				else
				{
					onAppPause = false;
					GameObject.Find ("Kupi").SendMessage("Obustavi");
				}
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				for(int i = 0; i < 6; i++)
				{
					// Colors are accepted only while the end and challenge holders are hidden.
					if(hit.transform == dugmiciboje[i].transform && !KrajHolder.activeSelf && !ChallengeHolder.activeSelf)
					{
						jednom = true;
						for(int j = 0; j < 4 ; j++)
						{
							if(postavljeno[j] == false && jednom)
							{
								jednom = false;
								postavljeno[j] = true;
								Zabrisanje[j] = Instantiate(prefabovi[i]) as GameObject;
								Zabrisanje[j].transform.parent = TatkoLinija[indekslinija].transform;
								Zabrisanje[j].transform.localPosition = new Vector3(pozicije[j].x,0,0);
								boje[j] = i;
							}
						}
					}
					
				}
				for(int i = 0 ; i < 4; i++)
				{
					if(postavljeno[i] == true)
					{
						if(hit.transform == Zabrisanje[i].transform)
						{
							// Removing a ball leaves the row incomplete, so OK is hidden until all
							// slots are full again.
							DugmeOK.SetActive(false);
							postavljeno[i] = false;
							Zabrisanje[i].SetActive(false);
							
						}
					}
				}
				
				if(postavljeno[0] && postavljeno[1] && postavljeno[2] && postavljeno[3])
				{
					DugmeOK.SetActive(true);
				}
				
				if(hit.transform == DugmeOK.transform)
				{
			
					Kliknuto = true;
					DugmeOK.SetActive(false);
					// Moves OK up one row before KrajLinije increments the row; after row 0, y =
					// -1.3 + 1.98 = 0.68.
					DugmeOK.transform.localPosition = new Vector3(-3.06f,-1.3f+razlikavelikay*(indekslinija+1),0);
					KrajLinije();
				}
				else if(hit.transform == DugmePauza.transform)
				{
					Time.timeScale = 0f;
					
					if(Kliknuto)
					{
						PlayerPrefs.SetInt("klik",1);
					}
					else
					{
						PlayerPrefs.SetInt("klik",0);
					}
				
				
					HolderPauza.SetActive(true);
				}
			}
		}
		
		
		// After eight submitted rows without a win, a loss is triggered; kraj prevents it from
		// starting every frame.
		if(indekslinija > 7 && YouWon.activeSelf == false && kraj == true)
		{
			
			StartCoroutine(Lost());
			kraj = false;
			
		}
		
		
	
		

	}
	
	
	
	/// <summary>
	/// After the board animation and a 2 s wait, shows the end holder and caps the score at 999999.
	/// A score above the stored high is saved and opens score submission; otherwise YouLost shows.
	/// With no stored high, the score is saved and submission opens only if it is above 0. The
	/// carried score is then reset to 0.
	/// </summary>
	private IEnumerator Lost()
	{
		Tabla.animation.Play("AnimacijaZaTablu");
		
		yield return new WaitForSeconds(2f);
		
		DugmeOK.SetActive(false);
		KrajHolder.SetActive(true);
		
	
		
		
		if(poeni >999999)
			{
				poeni = 999999;
			}
			if(PlayerPrefs.HasKey("high"))
			{
				int highscore  = PlayerPrefs.GetInt("high");
				
				if(highscore < poeni)
				{
					PlayerPrefs.SetInt("high",poeni);
					HolderSubmitScore.SetActive(true);
				}
				else
				{
					PlayerPrefs.SetInt("skor",0);
					YouLost.SetActive(true);
				}
			}
			else
			{
				PlayerPrefs.SetInt("high",poeni);
				if(poeni>0)
				{
					HolderSubmitScore.SetActive(true);
				}
				else
				{
					YouLost.SetActive(true);
				}
				
			}
			poeniLost.text = poeni.ToString();
			
			PlayerPrefs.SetInt("skor",0);
			
			
			// Non-purchasers lose a bulb. Dropping to 4 stores a refill time one day ahead as
			// DateTime binary text. Below 5, if that time has passed, the count is set back to 5.
			if(PlayerPrefs.GetInt("inapp")!=1)
			{
				int BrojSijalica = PlayerPrefs.GetInt("sijalice");
				BrojSijalica--;
								
				PlayerPrefs.SetInt("sijalice",BrojSijalica);
				
				if(BrojSijalica == 4)
				{
				DateTime vremereseta = DateTime.Now.AddDays(1);
				PlayerPrefs.SetString("vreme",vremereseta.ToBinary().ToString());
				}
				
				PlayerPrefs.SetInt("sijalice",BrojSijalica);
				if(BrojSijalica <5)
				{	
				Int64 temp1 = System.Convert.ToInt64(PlayerPrefs.GetString("vreme"));
		 	
				DateTime vremereseta = DateTime.FromBinary(temp1);
		 		TimeSpan razlika = vremereseta.Subtract(DateTime.Now);
				
				if(razlika.CompareTo(TimeSpan.Zero)<0)
				{
					PlayerPrefs.SetInt("sijalice",5);
				}
			}
			}
			else
			{
				HolderSijalice.transform.position = new Vector3(HolderSijalice.transform.position.x,6.36f,HolderSijalice.transform.position.z);
			}
		
		// Flickers the bulb: off for 0.01·loop s, then on for 0.2−0.02·loop s. Loop 0 gives 0 s
		// off and 0.2 s on; loop 9 gives 0.09 s off and 0.02 s on. The bulb ends off.
		for(int loop = 0; loop < 10; loop++)
		{
			UkljucenaS.SetActive(false);
			IskljucenaS.SetActive(true);
			yield return new WaitForSeconds(0.01f*loop);
			UkljucenaS.SetActive(true);
			IskljucenaS.SetActive(false);
			yield return new WaitForSeconds(0.2f -0.02f*loop);
		}
		
		IskljucenaS.SetActive(true);
		UkljucenaS.SetActive(false);
		yield return null;
	}
	
	private IEnumerator Won()
	{
		Tabla.animation.Play("AnimacijaZaTablu");
		
		yield return new WaitForSeconds(2f);
		
		DugmeOK.SetActive(false);
		KrajHolder.SetActive(true);
		
		
		// The rate prompt appears on wins 2, 12, 22 and so on, until "rateovao" exists, at most
		// five times counted by "brojprikaza". Otherwise YouWon shows.
		if(PlayerPrefs.HasKey("pobede"))
		{
			int brpob = PlayerPrefs.GetInt("pobede");
			brpob ++;
			PlayerPrefs.SetInt("pobede",brpob);
			if(brpob%10==2 && !PlayerPrefs.HasKey("rateovao"))
			{
				if(PlayerPrefs.HasKey("brojprikaza"))
				{
					int prikazan = PlayerPrefs.GetInt("brojprikaza");
					
					prikazan++;
					PlayerPrefs.SetInt("brojprikaza",prikazan);
					if(prikazan<6)
					{
						HolderRate.SetActive(true);
					}
					else
					{
						YouWon.SetActive(true);
					}
				
				}
				else
				{
					PlayerPrefs.SetInt("brojprikaza",1);
					HolderRate.SetActive(true);
					
				}
				
				
			}
			else
			{
				YouWon.SetActive(true);
			}
		}
		else
		{
			PlayerPrefs.SetInt("pobede",1);
			YouWon.SetActive(true);
			
		}
		if(poeni >999999)
			{
				poeni = 999999;
			}
			
			// Unlike a loss, a win keeps the score so the next round continues from it.
			PlayerPrefs.SetInt("skor",poeni);
			poeniWon.text = poeni.ToString();
		yield return null;
	}
	
	public void  KrajLinije()
	{
		// Acts only on a full row; indekslinija then counts submitted rows from 1.
		if(postavljeno[0]==true && postavljeno[1] == true && postavljeno[2]==true && postavljeno[3]==true)
		{
			indekslinija++;
		
			for(int i = 0; i < 4; i++)
			{
				temp[i] = kombinacija[i];
			}
			// The exact pass marks matches with 100 in temp and 200 in boje. These values never
			// equal each other or a color, so the second pass cannot reuse them.
			for(int i = 0; i < 4; i++)
			{
				if(boje[i]==temp[i])
				{
					iznakipoz++;
					temp[i] = 100;
					boje[i] = 200;
				}
			}
			
			// With secret 1,2,3,3 and guess 3,3,1,5: there are no exact hits. The two 3s match
			// temp[2] and temp[3], and 1 matches temp[0], so samoznak = 3. Writing 200 stops one
			// guess from matching twice.
			for(int i = 0; i < 4; i++)
			{
				for(int j = 0; j< 4; j++)
				{
					if(boje[i]==temp[j])
					{
						samoznak++;
						temp[j] = 100;
						boje[i] = 200;
					}
				}
			}
			
			if(iznakipoz == 4)
			{
				// bonus = 10000 / seconds² in integers: 10 s gives 100, 50 s gives 4, and anything
				// past 100 s gives 0. The row bonus drops from 200 on row 1 to 10 on row 8.
				int brsekund = (int)Time.timeSinceLevelLoad;
				int dodatak = 10000/(brsekund*brsekund);
				
				switch(indekslinija)
				{
					case 1: poeni = poeni+200; break;
					case 2: poeni = poeni+100; break;
					case 3: poeni = poeni+75; break;
					case 4: poeni = poeni+50; break;
					case 5: poeni = poeni+30; break;
					case 6: poeni = poeni+20; break;
					case 7: poeni = poeni+15; break;
					case 8: poeni = poeni+10; break;
				}
				poeni = poeni + dodatak;
				PlayerPrefs.SetInt("skor",poeni);
			
				if(kraj)
				{
					StartCoroutine(Won());
					kraj = false;
				}
			}
			
			
			Debug.Log("pogodjenih i mesta i znaka : "+iznakipoz+"    a pogodjenih samo znaka : "+samoznak);
			
			
			namestu.text = ""+iznakipoz;
			vanmesta.text =""+samoznak;
			
			
			// Pegs fill a 2x2 grid per row: slots 0 and 1 are on the upper line, slots 2 and 3 on
			// the lower, and slots 1 and 3 are shifted right. Black pegs come first, and white
			// pegs continue the slot index. For example, one exact and two color-only matches give
			// black at slot 0 and white at slots 1 and 2.
			for(int i = 0; i < iznakipoz; i++)
			{
				if(i ==0)
				{
					tackica = Instantiate(CrnaTackaPrefab,new Vector3(tackica1x,tackica1y+razlikamalay+(indekslinija-1)*razlikavelikay,0),Quaternion.identity) as GameObject;
				}
				else if(i==1)
				{
					tackica = Instantiate(CrnaTackaPrefab,new Vector3(tackica1x+razlikamalax,tackica1y+razlikamalay+(indekslinija-1)*razlikavelikay,0),Quaternion.identity) as GameObject;
				}
				else if(i==2)
				{
					tackica = Instantiate(CrnaTackaPrefab,new Vector3(tackica1x,tackica1y+(indekslinija-1)*razlikavelikay ,0),Quaternion.identity) as GameObject;
				}
				else if(i==3)
				{
					tackica = Instantiate(CrnaTackaPrefab,new Vector3(tackica1x+razlikamalax,tackica1y+(indekslinija-1)*razlikavelikay,0),Quaternion.identity) as GameObject;
				}
				
				tackica.transform.parent = ParentZaTackice.transform;
			}
			
			for(int i = iznakipoz; i < samoznak+iznakipoz; i++)
			{
				if(i ==0)
				{
					tackica = Instantiate(BelaTackaPrefab,new Vector3(tackica1x,tackica1y+razlikamalay+(indekslinija-1)*razlikavelikay,0),Quaternion.identity) as GameObject;
				}
				else if(i==1)
				{
					tackica = Instantiate(BelaTackaPrefab,new Vector3(tackica1x+razlikamalax,tackica1y+razlikamalay+(indekslinija-1)*razlikavelikay,0),Quaternion.identity) as GameObject;
				}
				else if(i==2)
				{
					tackica = Instantiate(BelaTackaPrefab,new Vector3(tackica1x,tackica1y+(indekslinija-1)*razlikavelikay ,0),Quaternion.identity) as GameObject;
				}
				else if(i==3)
				{
					tackica = Instantiate(BelaTackaPrefab,new Vector3(tackica1x+razlikamalax,tackica1y+(indekslinija-1)*razlikavelikay ,0),Quaternion.identity) as GameObject;
				}
				
				tackica.transform.parent = ParentZaTackice.transform;
			}
			
			// Counts and slot flags are reset for the next row; the submitted balls stay under
			// their row parent.
			iznakipoz = 0;
			samoznak = 0;
			
			for(int i = 0; i < 4; i++)
			{
				postavljeno[i] = false;
			}
			
			
			
		}
	
	}
}
