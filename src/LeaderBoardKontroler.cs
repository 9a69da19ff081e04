/*
 * Shows two leaderboards: a global top five fetched at start, and a friends board built only when
 * the Friends button is first clicked. The friends path runs Logovanje, which signals the Android
 * activity. Friend ids and names then arrive through IDprijatelja and ImePrijatelja, and
 * KrajCitanjaPrijatelja starts UhvatiRez, which queries the server and hands off to
 * AktivirajSpisak to build rows. Each row is a prefab instance placed at a slot from pozicije,
 * whose children named "BrojPoena" and "ImeIJesen" get the points and name text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeaderBoardKontroler : MonoBehaviour {

	public GameObject DugmeBack;
	public GameObject rezprefab;
	public GameObject rezCustomPrefab;
	private GameObject rezultat;
	public GameObject HolderRez;
	public GameObject HolderCustomRez;
	public GameObject DugmeFriends;
	public GameObject DugmeGlobal;
	public GameObject DugmeSlicicaFr;
	public GameObject DugmeSlicicaGl;
	private int brojprijatelja;
	/// <summary>
	/// Five local Y slots, 1.8 apart from 5 down to -2.2. Both row builders index this by row
	/// number, so neither may create more than five rows.
	/// </summary>
	private Vector3[] pozicije={new Vector3(0,5,0),new Vector3(0, 3.2f, 0),new Vector3(0, 1.4f, 0),new Vector3(0, -0.4f, 0),new Vector3(0, -2.2f, 0)};
	/// <summary>
	/// Cleared after the first Friends click, so the friends request and row creation happen once
	/// for the life of this component.
	/// </summary>
	private bool prvi=true;
	
	public string highscoreURL = "http://highscores.example/testigrice/display.php";
	public string customhighURL="http://highscores.example/testigrice/displaycustom.php";
	
	public TextMesh highpoeni;
	public TextMesh highime;

	private List<string> friendsID=new List<string>();
	/// <summary>
	/// tempID and tempNames keep ids and names in arrival order, paired by index, because UhvatiRez
	/// overwrites friendsID with the server's order; AktivirajSpisak uses these copies to find each
	/// name again.
	/// </summary>
	private List<string> tempID=new List<string>();
	private List<string> tempNames=new List<string>();
	private List<string> friendsnames=new List<string>();
	/// <summary>
	/// Holds at most five scores, and its length also caps brojprijatelja.
	/// </summary>
	private string[] friendpoints=new string[5];

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.HasKey("high"))
		{
			highpoeni.text = PlayerPrefs.GetInt("high").ToString();
		}
		else{
			// A missing "high" key is written as 0, so the label and later reads agree.
			PlayerPrefs.SetInt("high",0);
			highpoeni.text = PlayerPrefs.GetInt("high").ToString();
		}
		if(PlayerPrefs.HasKey("fbname")){
			highime.text=PlayerPrefs.GetString("fbname");
		}
		else{
			highime.text="Player";
		}
		StartCoroutine(Lider());
		
	}
	void Update(){
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition);
			if (Physics.Raycast( ray, out hit)){
				if(hit.transform==DugmeBack.transform){
					gameObject.SetActive(false);
				}
				if(hit.transform==DugmeFriends.transform){
					DugmeSlicicaFr.SetActive(true);
					DugmeSlicicaGl.SetActive(false);
					HolderRez.SetActive(false);
					// Switching tabs only toggles which holder is visible; rows built earlier stay
					// in place.
					HolderCustomRez.SetActive (true);
					if(prvi==true){
						StartCoroutine(Custom());
						prvi=false;
					}

				}
				if(hit.transform==DugmeGlobal.transform){
					DugmeSlicicaFr.SetActive(false);
					DugmeSlicicaGl.SetActive(true);
					HolderRez.SetActive(true);
					HolderCustomRez.SetActive (false);
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape restores the global view before hiding, so reopening starts on the global
			// tab.
			HolderRez.SetActive (true);
			HolderCustomRez.SetActive (false);
			gameObject.SetActive(false);
		}

	}


	IEnumerator Custom(){
		Logovanje();
		yield return null;
	}

	/// <summary>
	/// This method and ImePrijatelja each take one string, the form Unity's message callbacks use.
	/// Each call appends to both the working list and its temp copy, so indices stay paired.
	/// </summary>
	public void IDprijatelja(string id){
		friendsID.Add(id);
		tempID.Add(id);
	}
	public void ImePrijatelja(string ime){
		friendsnames.Add(ime);
		tempNames.Add(ime);
	}
	/// <summary>
	/// The argument is ignored; the call only marks that all friends have been delivered.
	/// </summary>
	public void KrajCitanjaPrijatelja(string t){
		StartCoroutine(UhvatiRez());
	}
	private IEnumerator UhvatiRez(){
		yield return null;
		//ovde se pise petlja za dobavljanje od servera
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Joins the ids with commas and no trailing comma, so "11" and "22" give "11,22", which is
		// then escaped into the fbids query value.
		for(int i=0;i<friendsID.Count;i++){
			sb.Append(friendsID[i]);
			if(i!=friendsID.Count-1)
				sb.Append(",");
		}
		string id_jevi = sb.ToString();
		
		string get_url = customhighURL
			+"?fbids=" + WWW.EscapeURL( id_jevi);
		WWW hs_get = new WWW(get_url);
		yield return hs_get;
		
		if (hs_get.error != null)
		{
			print ("There was an error posting the high score: " + hs_get.error);
		}
		else
		{
			// The reply alternates points and id, so "120|22|80|11" gives two pairs: friendpoints
			// becomes 120, 80 and friendsID starts 22, 11. The count is the smallest of the pair
			// count, 5, and both list sizes, so no index below runs past an array.
			string[] sve=hs_get.text.Split('|');
			brojprijatelja=Mathf.Min(sve.Length/2, friendpoints.Length, friendsID.Count, friendsnames.Count);
			for(int i=0;i<brojprijatelja;i++){
				friendpoints[i]=sve[i*2];
				friendsID[i]=sve[2*i+1];
			}
		}
		// Started on both outcomes; after an error brojprijatelja keeps its earlier value, 0 on
		// the first run, and no rows are made.
		StartCoroutine(AktivirajSpisak());
		
		if (PlayerPrefs.HasKey("high"))
		{
			highpoeni.text = PlayerPrefs.GetInt("high").ToString();
		}
		else{
			PlayerPrefs.SetInt("high",0);
			highpoeni.text = PlayerPrefs.GetInt("high").ToString();
		}
		if(PlayerPrefs.HasKey("fbname")){
			highime.text=PlayerPrefs.GetString("fbname");
		}
		else{
			highime.text="Player";
		}
	}
	private IEnumerator AktivirajSpisak(){
		int duzina=brojprijatelja;
		if(duzina>5){
			duzina=5;
		}
		for(int i=0;i<duzina;i++){
			rezultat = (GameObject) Instantiate(rezCustomPrefab);
			rezultat.transform.parent=HolderCustomRez.transform;
			rezultat.transform.localPosition=new Vector3(0f, pozicije[i].y, 0f);
			Transform pTransform = rezultat.GetComponent<Transform> ();
			int tempij;
			foreach (Transform trs in pTransform)
			{
				if (trs.gameObject.name == "BrojPoena")
				{
					trs.gameObject.GetComponent<TextMesh>().text = friendpoints[i];
				}
				if (trs.gameObject.name == "ImeIJesen")
				{
					// Finds the name by matching the server-ordered id against the arrival-order
					// tempID, so each row's name follows its score.
					for(tempij=0;tempij<tempID.Count;tempij++){
						if(string.Equals(friendsID[i],tempID[tempij])){
							friendsnames[i]=tempNames[tempij];
						}
					}
					// Names over 15 characters are cut to their first 14.
					if(friendsnames[i].Length>15){
						friendsnames[i]=friendsnames[i].Substring(0,14);
					}
					trs.gameObject.GetComponent<TextMesh>().text = friendsnames[i];
				}
				if(trs.gameObject.name=="SlikaPrijatelja"){
					// Inside the foreach, the coroutine waits for each picture download before
					// moving on, so rows and their children fill one after another.
					WWW www = new WWW("http://graph.facebook.com/" + friendsID[i] + "/picture?type=small");
					yield return www;
					trs.gameObject.GetComponent<Renderer>().material.mainTexture=www.texture;
				}
			}
		}
		yield return null;
	}

	public void Logovanje(){
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject obj_activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				//friends signal
				obj_activity.Call ("facebook", 1);
			}
		}
	}
	
	private IEnumerator Lider()
	{
		WWW hs_get = new WWW(highscoreURL);
		yield return hs_get;
		if (hs_get.error != null)
		{
			print ("There was an error getting the high score: " + hs_get.error + "    " + hs_get.url);
		}
		else
		{
			print("KONEKTOVAN" + hs_get.text);
		}
		
		string[] ime= new string[5];
		string[] poeni=new string[5];
		
		// The reply alternates name and points, and j<10 keeps at most five pairs;
		// "Ana|300|Bo|250" fills ime[0], ime[1], poeni[0] and poeni[1].
		string[] sve=hs_get.text.Split('|');

		for(int j=0;j+1<sve.Length && j<10;j+=2){
			ime[j/2]=sve[j];
			poeni[j/2]=sve[j+1];
		}
		
		// Five rows are always created, and slots with no returned pair keep null in ime and
		// poeni.
		for(int i=0;i<5;i++){
			rezultat = (GameObject) Instantiate(rezprefab);
			rezultat.transform.parent=HolderRez.transform;
			rezultat.transform.localPosition=new Vector3(0f, pozicije[i].y, 0f);
			Transform pTransform = rezultat.GetComponent<Transform> ();
			foreach (Transform trs in pTransform)
			{
				if (trs.gameObject.name == "BrojPoena")
				{
					trs.gameObject.GetComponent<TextMesh>().text = poeni[i];
				}
				if (trs.gameObject.name == "ImeIJesen")
				{
					trs.gameObject.GetComponent<TextMesh>().text = ime[i];
				}
			}
		}
		yield return null;

	}

}
