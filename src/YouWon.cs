/*
 * Drives the end-of-round screen, which is also used by an object named YouLost. For free players
 * (inapp not 1) it starts Reklame2, places Score higher and runs the same sijalice refill
 * countdown as the menu. kontrola decides whether DugmeContinue goes on to scene 1 or back to
 * scene 0. Every exit resets Time.timeScale to 1, and each exit to scene 0 clears skor.
 */
using System;
using UnityEngine;
using System.Collections;

public class YouWon : MonoBehaviour {
	
	public GameObject iksic;
	public GameObject DugmeContinue;
	
	public TextMesh Vreme;
	public TextMesh BrojSijalica;
	public GameObject Score;
	
	private DateTime vremereseta;
	private TimeSpan razlika;
	private bool ukljucentajmer;
	/// <summary>
	/// False only while sijalice is below 1; Continue then returns to scene 0 instead of starting
	/// another round.
	/// </summary>
	private bool kontrola = true;
	
	public GameObject UkljucenaSijalica;
	
	public GameObject DugmeBuy;
	public GameObject HolderBuy;
	
	int stanje=1;
	
	void Start () {
		if(PlayerPrefs.GetInt("inapp")!=1){
			StartCoroutine("Reklame2");
			Score.transform.position=new Vector3(Score.transform.position.x,1.88f,Score.transform.position.z);
			
			if(PlayerPrefs.GetInt("sijalice")<5){
				ukljucentajmer=true;
				Int64 string_to_long=Convert.ToInt64(PlayerPrefs.GetString("vreme"));
				vremereseta=DateTime.FromBinary(string_to_long);
				if(PlayerPrefs.GetInt("sijalice")<1){
					kontrola=false;
				}
			}
			else{
				ukljucentajmer=false;
			}
			BrojSijalica.text="x"+PlayerPrefs.GetInt("sijalice");
		}
		else{
			Score.transform.position=new Vector3(Score.transform.position.x,0.58f,Score.transform.position.z);
			BrojSijalica.text="";
			Vreme.text="";
		}
	}
	
	void Update () {
		if(PlayerPrefs.GetInt("inapp")!=1){
			if(ukljucentajmer){
				razlika=vremereseta.Subtract(DateTime.Now);
				if(razlika.CompareTo(TimeSpan.Zero)<0){
					// On expiry, the YouLost instance also re-shows UkljucenaSijalica, and
					// kontrola is set again so Continue can start a new round.
					if(this.gameObject.name=="YouLost"){
						UkljucenaSijalica.SetActive(true);
					}
		       		PlayerPrefs.SetInt("sijalice",5);
					kontrola=true;
					BrojSijalica.text="x5";
					ukljucentajmer=false;
				}
				Vreme.text=razlika.Hours.ToString()+"h:"+razlika.Minutes.ToString()+"m:"+razlika.Seconds.ToString()+"s";
			}
			else{
				Vreme.text="FULL";
			}
		}
		else{
			BrojSijalica.text="";
			Vreme.text="";
			DugmeBuy.SetActive(false);
		}
		
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				if(hit.transform==iksic.transform){
					// Time.timeScale persists across scene loads, so it is reset before leaving.
					Time.timeScale=1;
					PlayerPrefs.SetInt("skor",0);
					Application.LoadLevel(0);
					
				}
				else if(hit.transform==DugmeContinue.transform){
					
					Time.timeScale=1;
					if(kontrola){
						GameObject.Find("Kupi").SendMessage("Obustavi");
						Application.LoadLevel(1);
					}
					else{
						PlayerPrefs.SetInt("skor",0);
						Application.LoadLevel(0);
					}
				}
				else if(hit.transform==DugmeBuy.transform){
					HolderBuy.SetActive(true);
				}
			}
		}
		
		// The first Escape sends Obustavi to Kupi; the second returns to scene 0.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(stanje==1){
				stanje=0;
				GameObject.Find("Kupi").SendMessage("Obustavi");
			}
			else{
				Time.timeScale=1;
				PlayerPrefs.SetInt("skor",0);
				Application.LoadLevel(0);
			}
		}
	}
	
	/// <summary>
	/// Calls reklame2 on the current Android activity when the coroutine starts.
	/// </summary>
	IEnumerator Reklame2(){
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject obj_Activity = 
				cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
			
			    obj_Activity.Call("reklame2");
			}
		}
	
			yield return null;
	}
}
