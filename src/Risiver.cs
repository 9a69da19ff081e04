/*
 * Receives the player's id and name as strings and stores them in PlayerPrefs under "fbid" and
 * "fbname", where SubmitScore and the leaderboard read them. GetUserID also downloads the small
 * profile picture for that id onto slika's material, while SetujFBID only stores the id.
 */
using UnityEngine;
using System.Collections;

public class Risiver : MonoBehaviour {

	public GameObject slika;
	private string fbid;
	private string ime;
	private string photourl;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetujFBID(string fbid2){
		Debug.Log (fbid2);
		PlayerPrefs.SetString("fbid",fbid2);

	}

	public void GetUserID(string fbid1){
		fbid=fbid1;
		Debug.Log("facebook id : " + fbid1);
		PlayerPrefs.SetString("fbid",fbid1);
		StartCoroutine(SetujSliku(fbid));
	}

	public void GetUserName(string ime1){
		ime=ime1;
		Debug.Log("ime : " + ime1);
		PlayerPrefs.SetString("fbname",ime1);
	}
	private IEnumerator SetujSliku(string fbid1){
		WWW www = new WWW("http://graph.facebook.com/" + fbid1 + "/picture?type=small");
		yield return www;
		slika.renderer.material.mainTexture=www.texture;
	}
}
