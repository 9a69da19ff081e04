/*
 * Rating prompt shown before the win screen: No, the close button and Escape all skip to YouWon,
 * while Yes asks the Android activity to open rating. Rate takes one string and is the reward
 * path: it adds 3 to "sijalice", sets "rateovao" to 1 and moves on to YouWon.
 */
using UnityEngine;

public class RateGame : MonoBehaviour {

	public GameObject DugmeYes;
	public GameObject DugmeNo;
	public GameObject DugmeIksic;
	public GameObject YouWon;
	public GameObject Tekst;
	public GameObject TekstPro;

	// Use this for initialization
	void Start () {
		// When "inapp" equals 1, the TekstPro text is shown instead of Tekst.
		if(PlayerPrefs.GetInt ("inapp")==1){
			Tekst.SetActive(false);
			TekstPro.SetActive(true);
		}
		else{
			TekstPro.SetActive(false);
			Tekst.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition);
			if (Physics.Raycast( ray, out hit)){
				if(hit.transform==DugmeNo.transform){
					YouWon.SetActive(true);
					gameObject.SetActive(false);
				}
				else if(hit.transform==DugmeIksic.transform){
					YouWon.SetActive(true);
					gameObject.SetActive(false);
				}
				else if(hit.transform==DugmeYes.transform){
					ZoviRate();
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find ("Kupi").SendMessage ("Obustavi");
			YouWon.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	public void NoRate(){
	}

	/// <summary>
	/// The string argument is unused; a stored 2 becomes 5.
	/// </summary>
	public void Rate(string p){
		int coins=PlayerPrefs.GetInt("sijalice");
		coins+=3;
		PlayerPrefs.SetInt("sijalice",coins);
		PlayerPrefs.SetInt ("rateovao",1);
		YouWon.SetActive(true);
		gameObject.SetActive(false);

	}

	public void ZoviRate(){

		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject obj_activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				//rate game signal
				obj_activity.Call ("RateGame");
			}
		}
	}
}
