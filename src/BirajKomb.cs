/*
 * Lets the player build a four-color challenge combination and hands it to the Android activity.
 * Each click is raycast: a color button fills the first empty slot with that color's prefab and
 * stores its index in boje, and clicking a placed ball empties its slot again. Back or Escape
 * clears every slot and hides the panel. Send works only when all four slots are full;
 * posaljiChall then passes the four indices to the activity's "Challenge" method. PoslaoChallenge
 * grants three bulbs once per device and closes the panel.
 */
using UnityEngine;
using System.Collections;

public class BirajKomb : MonoBehaviour {
	/// <summary>
	/// dugmiciboje and prefabovi are parallel arrays: clicking button i spawns prefabovi[i] and
	/// stores i as the color, so both need six entries in the same order.
	/// </summary>
	public GameObject[] dugmiciboje = new GameObject[6];
	public GameObject[] prefabovi = new GameObject[6];
	public GameObject sendchallenge;
	public GameObject backspace;
	public Transform ParentZaChallKomb;
	/// <summary>
	/// boje[j] holds slot j's color index (0 to 5) and means something only while postavljeno[j] is
	/// true.
	/// </summary>
	int[] boje = new int[4];
	int indeks = 0;
	/// <summary>
	/// A cleared slot keeps its deactivated ball here until the slot is refilled, when a new
	/// instance replaces the reference.
	/// </summary>
	GameObject[] Zabrisanje = new GameObject[4];
	/// <summary>
	/// Only the x of each entry is used; placement sets y and z itself.
	/// </summary>
	Vector3[] pozicije = new Vector3[] {new Vector3(-0.21f,0.088f,0),new Vector3(-0.072f,0,0),new Vector3(0.066f,0,0),new Vector3(0.204f,0,0)};
	bool[] postavljeno = new bool[4];
	bool kontrolerkraja = false;
	bool jednom = false;
	GameObject loptica;
	public GameObject Get3Bulbs;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape needs an object named "Kupi" in the scene, because Find is used without a check.
		// Escape clears all slots, then deactivates this panel, which also stops Update.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find ("Kupi").SendMessage("Obustavi");
			
			for(int i = 0 ; i < 4; i++)
			{
				postavljeno[i] = false;
				
				// A slot that was never filled has no object, so it is checked for null first.
				if(Zabrisanje[i]!=null)
				{
					if(Zabrisanje[i].activeSelf)
					{
						Zabrisanje[i].SetActive(false);
					}
				}
			}
			
				this.gameObject.SetActive(false);
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				for(int i = 0; i < 6; i++)
				{
					if(hit.transform == dugmiciboje[i].transform  && !kontrolerkraja)
					{
						// jednom lets the inner loop fill only the first free slot. For example,
						// if slots 0 and 2 are full, clicking color 3 sets boje[1] = 3 and leaves
						// slot 3 empty.
						jednom = true;
						for(int j = 0; j < 4 ; j++)
						{
							if(postavljeno[j] == false && jednom)
							{
								jednom = false;
								postavljeno[j] = true;
								Zabrisanje[j] = Instantiate(prefabovi[i]) as GameObject;
								Zabrisanje[j].transform.parent = ParentZaChallKomb.transform;
								Zabrisanje[j].transform.localPosition = new Vector3(pozicije[j].x,0.088f,-0.06f);
								Zabrisanje[j].tag = "x";
								boje[j] = i;
								Debug.Log("Indeks :_          "+j);
							}
						}
					}
					
				}
				
				// The ray hits either a color button or a placed ball, never both, so at most one
				// of these two loops acts on a click.
				for(int i = 0 ; i < 4; i++)
				{
					if(postavljeno[i] == true)
					{
						// Only filled slots are compared, because an empty slot's entry may be
						// null.
						if(hit.transform == Zabrisanje[i].transform)
						{
							kontrolerkraja = false;
							postavljeno[i] = false;
							Zabrisanje[i].SetActive(false);
							Debug.Log("Indeks :_"+indeks);
							
						}
					}
					
				}
				if(indeks>3)
				{
					Debug.Log("Kombinacija za challenge je : "+ boje[0]+", "+boje[1]+", "+boje[2]+", "+boje[3]+" : )))) ");
					
				}
				
				// Back discards the whole combination and closes the panel; it does not remove
				// just the last ball.
				if(hit.transform == backspace.transform)
				{
					Debug.Log("Vraaaati se");
					for(int i = 0 ; i < 4; i++)
						{
							postavljeno[i] = false;
							
							if(Zabrisanje[i]!=null)
							{
								if(Zabrisanje[i].activeSelf)
								{
									Zabrisanje[i].SetActive(false);
								}
							}
						}
						
							this.gameObject.SetActive(false);
				}
				
				// Send is ignored until all four slots are filled.
				if(hit.transform == sendchallenge.transform && postavljeno[0] && postavljeno[1] && postavljeno[2] && postavljeno[3])
				{
					Debug.Log("posalji chall tj zovi fju   : "+ boje[0]+" : "+boje[1]+" : "+boje[2]+" : "+boje[3]+" : ");
					StartCoroutine(posaljiChall());
				}
			}
		}
	}
	
	/// <summary>
	/// Gets the current activity through UnityPlayer and calls its Challenge method with the four
	/// indices. The work runs before the coroutine's single yield.
	/// </summary>
	IEnumerator posaljiChall()
	{
		using(var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
			using(var context = pluginClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				//Poziv funkcije koja se nalazi u dodatom klasu
				context.Call("Challenge",boje[0],boje[1],boje[2],boje[3]);
			}
        }
		
		yield return null;
	}
	
	
	
	
	/// <summary>
	/// Calls the activity's "facebook" method with 2. Kraj only forwards here and ignores its
	/// string.
	/// </summary>
	public void Logovanje()
	{
		//Hvatanje context-u
		using(var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
			using(var context = pluginClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				//Poziv funkcije koja se nalazi u dodatom klasu
				context.Call("facebook",2);
			}
        }
			
	}
	
	
	public void Kraj(string s)
	{
		Logovanje();
	}
	
	/// <summary>
	/// The "poslao" flag makes the reward one-time. On the first call a stored 5 bulbs becomes 8
	/// and Get3Bulbs is hidden; later calls only close the panel.
	/// </summary>
	public void PoslaoChallenge(string s)
	{
		if(PlayerPrefs.GetInt("poslao") != 1)
		{
		int bulbovi = PlayerPrefs.GetInt("sijalice");
		
		bulbovi = bulbovi +3;
		
		PlayerPrefs.SetInt("sijalice",bulbovi);
		
		Get3Bulbs.SetActive(false);
		}
		
		PlayerPrefs.SetInt("poslao",1);
		
		
		this.gameObject.SetActive(false);
	}
	
}
