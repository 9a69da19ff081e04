/*
 * Score submission prompt: Yes sends the saved best score from "high" to the add-score URL, while
 * No, the close button and Escape go straight to YouLost. The name comes from PlayerPrefs when one
 * was stored. Otherwise the first Yes opens an OnGUI text field and the second Yes posts what was
 * typed.
 */
using UnityEngine;
using System.Collections;

public class SubmitScore : MonoBehaviour {

	public GameObject DugmeYes;
	public GameObject DugmeNo;
	public GameObject DugmeIksic;
	public GameObject YouLost;

	private int poeni;
	/// <summary>
	/// True while the name text field is shown; ZoviSubmit sets it back to false on the press that
	/// posts.
	/// </summary>
	private bool noname=false;
	private string facename="Player";

	public GUIStyle textbox;
	public GUIStyle textbox2;
	public GUIStyle textbox3;
	public GUIStyle textbox4;
	public GUIStyle textbox5;
	
	public string addScoreURL = "http://highscores.example/testigrice/addscore.php?"; 
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition);
			if (Physics.Raycast( ray, out hit)){
				if(hit.transform==DugmeNo.transform){
					YouLost.SetActive(true);
					gameObject.SetActive(false);
				}
				else if(hit.transform==DugmeIksic.transform){
					YouLost.SetActive(true);
					gameObject.SetActive(false);
				}
				else if(hit.transform==DugmeYes.transform){
					poeni=PlayerPrefs.GetInt("high");
					ZoviSubmit();
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find ("Kupi").SendMessage ("Obustavi");
			YouLost.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	public void Dont(){
	}
	
	public void SubmitFace(){
	}

	public void ZoviSubmit(){
		string face=string.Empty;
		// The branches run in order. A stored "fbid" is posted with the stored name, and a stored
		// "fbname" alone is posted with id "0". With neither, the first press only shows the field
		// and the next posts facename with an empty id.
		if(PlayerPrefs.HasKey("fbid") && noname==false){

			face=PlayerPrefs.GetString("fbid");
			facename=PlayerPrefs.GetString("fbname");
			StartCoroutine(PostScores(facename,poeni,face));
		}
		else if(PlayerPrefs.HasKey("fbname") && noname==false){
			face="0";
			facename=PlayerPrefs.GetString("fbname");
			StartCoroutine(PostScores(facename,poeni,face));

		}
		else if(noname==false){
			noname=true;
		}
		else if(noname==true){
			noname=false;
			StartCoroutine(PostScores(facename,poeni,face));
		}

	}

	private IEnumerator PostScores(string name,  int score, string face)
	{
		// Saving the name here means later submissions take the "fbname" branch without asking
		// again.
		PlayerPrefs.SetString("fbname",name);
		string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&fbid=" + face;
		Debug.Log(post_url);
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		
		if (hs_post.error != null)
		{
			print ("There was an error posting the high score: " + hs_post.error);
		}
		// YouLost is shown whether or not the request failed.
		YouLost.SetActive(true);
		gameObject.SetActive(false);
	}

	void OnGUI(){

		// Name input box
		if(noname==true){

			// The field is half the screen wide, starts a quarter in, sits at height/1.9 (about
			// 252 on a 480 px screen) and holds up to 12 characters. The style is picked by height
			// band, so a height of 480, being below 481, uses textbox2.
			if(Screen.height<321){  
				facename= GUI.TextField(new Rect(Screen.width/4f , Screen.height/1.9f  , Screen.width/2 , 90), facename, 12, textbox); 
			}
			else if(Screen.height<481){  
				facename= GUI.TextField(new Rect(Screen.width/4f , Screen.height/1.9f  , Screen.width/2 , 90), facename, 12, textbox2); 
			}
			else if(Screen.height<601){
				facename= GUI.TextField(new Rect(Screen.width/4f , Screen.height/1.9f  , Screen.width/2 , 90), facename, 12, textbox3); 
			}
			else if(Screen.height<721){  
				facename= GUI.TextField(new Rect(Screen.width/4f , Screen.height/1.9f  , Screen.width/2 , 90), facename, 12, textbox4); 
			}
			else{  
				facename= GUI.TextField(new Rect(Screen.width/4f , Screen.height/1.9f  , Screen.width/2 , 90), facename, 12, textbox5); 
			}
		}
	} 
}
