/*
 * Runs the main menu. Start reads PlayerPrefs once to choose paid or free textures, possibly call
 * the Android inicijalizacija, set up the sijalice refill timer and restore sound. Update counts
 * that timer down through the ukljucentajmer, vremereseta and razlika fields, handles Escape and
 * maps taps to buttons by raycast. PrimaChallenge stores four digits and starts scene 1.
 */
using System;
using UnityEngine;
using System.Collections;

public class Uvod : MonoBehaviour {
	
	public GameObject DugmePlay;
	public GameObject DugmeLeader;
	public GameObject DugmeChallenge;
	public GameObject DugmeSoundOn;
	public GameObject DugmeSoundOff;
	public GameObject DugmeMoreGames;
	public GameObject DugmeTutorial;
	public GameObject DugmeUnlimited;
	
	public GameObject HolderUnlimited;
	public GameObject HolderLeader;
	public GameObject HolderChallenge;
	public GameObject HolderTutorijal;
	
	public TextMesh BrojSijalica;
	public TextMesh Vreme;
	
	public GameObject UkljucenaSijalica;
	public GameObject getbulbsplane;
	
	public Material atlas;
	public Texture atlastekstura;
	public Material pozadina;
	public Texture pozadinateksura;
	public Texture atlasfree;
	public Texture pozadinafree;
	
	public GameObject HolderZaTekstove;
	public GameObject HolderZaSijalice;
	
	private DateTime vremereseta;
	private TimeSpan razlika;
	/// <summary>
	/// True while sijalice is below 5 and the refill moment is still ahead; Update counts down only
	/// then.
	/// </summary>
	private bool ukljucentajmer;
	
	/// <summary>
	/// Holds 1 until the first Escape on the bare menu, then 0, so the next Escape quits.
	/// </summary>
	int stanje=1;
	
	void Start () {
		if(PlayerPrefs.HasKey("inapp")){
			
			if(PlayerPrefs.GetInt("inapp")==1){
				
				// Paid state: sijalice is set to 100, which is above the below-5 refill check.
				// DugmeUnlimited, getbulbsplane and both holders are hidden, and the atlastekstura
				// and pozadinateksura textures are applied.
				DugmeUnlimited.SetActive(false);
				PlayerPrefs.SetInt("sijalice",100);
				getbulbsplane.SetActive(false);
				HolderZaTekstove.SetActive(false);
				HolderZaSijalice.SetActive(false);
				
				atlas.mainTexture=atlastekstura;
				pozadina.mainTexture=pozadinateksura;
				
			}
			else{
				
				// An izdruge of 1 skips the Android initialization for this visit and resets the
				// flag to 0; any other value, or no key, runs it.
				if(PlayerPrefs.HasKey("izdruge")){
					if(PlayerPrefs.GetInt("izdruge")!=1){
						StartCoroutine(Inicijalizacija());
					}
					else{
						PlayerPrefs.SetInt("izdruge",0);
					}
				}
				else{
					StartCoroutine(Inicijalizacija());
					PlayerPrefs.SetInt("izdruge",0);
				}
				
				atlas.mainTexture=atlasfree;
				pozadina.mainTexture=pozadinafree;
			}
			
		}
		else{
			// First launch: stores inapp as 0 and applies the same izdruge rule, without touching
			// the textures.
			PlayerPrefs.SetInt("inapp",0);
			if(PlayerPrefs.HasKey("izdruge")){
				if(PlayerPrefs.GetInt("izdruge")!=1){
					StartCoroutine(Inicijalizacija());
				}
				else{
					PlayerPrefs.SetInt("izdruge",0);
				}
			}
			else{
				StartCoroutine(Inicijalizacija());
				PlayerPrefs.SetInt("izdruge",0);
			}
		}
		
		if(PlayerPrefs.HasKey("prvi")){
			if(PlayerPrefs.GetInt("sijalice")<5){
				ukljucentajmer=true;
				// vreme holds a DateTime binary value as text. razlika is the refill moment minus
				// now, so a negative span means the wait is over and sijalice returns to 5.
				Int64 string_to_long=Convert.ToInt64(PlayerPrefs.GetString("vreme"));
				vremereseta=DateTime.FromBinary(string_to_long);
				razlika=vremereseta.Subtract(DateTime.Now);
				if(razlika.CompareTo(TimeSpan.Zero)<0){
		       		PlayerPrefs.SetInt("sijalice",5);
					ukljucentajmer=false;
					BrojSijalica.text="x5";
				}
			}
			else{
				ukljucentajmer=false;
			}
		}
		else{
			PlayerPrefs.SetInt("prvi",1);
			PlayerPrefs.SetInt("sijalice",5);
		}
		// Switching DugmePlay's collider off when no sijalice are left stops the raycast in Update
		// from ever hitting it.
		if(PlayerPrefs.GetInt("sijalice")<1){
			DugmePlay.collider.enabled=false;
			UkljucenaSijalica.SetActive(false);
		}
		else{
			DugmePlay.collider.enabled=true;
			UkljucenaSijalica.SetActive(true);
		}
		BrojSijalica.text="x"+PlayerPrefs.GetInt("sijalice");
		
		// zvuk is 1 for on and 0 for off; it sets both the visible toggle and
		// AudioListener.volume.
		if(PlayerPrefs.HasKey("zvuk")){
			if(PlayerPrefs.GetInt("zvuk")==1){
				DugmeSoundOn.SetActive(true);
				DugmeSoundOff.SetActive(false);
				AudioListener.volume=1;
			}
			else{
				DugmeSoundOn.SetActive(false);
				DugmeSoundOff.SetActive(true);
				AudioListener.volume=0;
			}
		}
		else{
			DugmeSoundOn.SetActive(true);
			DugmeSoundOff.SetActive(false);
			PlayerPrefs.SetInt("zvuk",1);
			AudioListener.volume=1;
		}
		
		if(PlayerPrefs.HasKey("poslao")){
			if(PlayerPrefs.GetInt("poslao")==1){
				getbulbsplane.SetActive(false);
			}
		}
		else{
			PlayerPrefs.SetInt("poslao",0);
		}
	}
	
	void Update () {
		if(ukljucentajmer){
			// A refill 1 h 5 min 30 s away shows as 1h:5m:30s.
			razlika=vremereseta.Subtract(DateTime.Now);
			if(razlika.CompareTo(TimeSpan.Zero)<0){
	       		PlayerPrefs.SetInt("sijalice",5);
				BrojSijalica.text="x5";
				DugmePlay.collider.enabled=true;
				ukljucentajmer=false;
				UkljucenaSijalica.SetActive(true);
			}
			Vreme.text=razlika.Hours.ToString()+"h:"+razlika.Minutes.ToString()+"m:"+razlika.Seconds.ToString()+"s";
		}
		else{
			Vreme.text="FULL";
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape acts only when none of the four holders is open: the first press sends
			// Obustavi to Kupi, and the next press quits.
			if(HolderChallenge.activeSelf==false&&HolderLeader.activeSelf==false&&HolderTutorijal.activeSelf==false&&HolderUnlimited.activeSelf==false){
				if(stanje==1){
					GameObject.Find("Kupi").SendMessage("Obustavi");
					stanje=0;
				}
				else{
					Application.Quit();
				}
			}
		}
		
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			// Buttons are found by comparing the nearest hit's transform with each one, so each
			// button needs an enabled collider.
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				if(hit.transform==DugmePlay.transform){
					// Kupi receives Obustavi before every load of scene 1 in this class.
					GameObject.Find("Kupi").SendMessage("Obustavi");
					Application.LoadLevel(1);
				}
				else if(hit.transform==DugmeLeader.transform){
					HolderLeader.SetActive(true);
					
				}
				else if(hit.transform==DugmeChallenge.transform){
					HolderChallenge.SetActive(true);
				}
				else if(hit.transform==DugmeSoundOn.transform){
					DugmeSoundOn.SetActive(false);
					DugmeSoundOff.SetActive(true);
					
					PlayerPrefs.SetInt("zvuk",0);
					AudioListener.volume=0;
				}
				else if(hit.transform==DugmeSoundOff.transform){
					DugmeSoundOff.SetActive(false);
					DugmeSoundOn.SetActive(true);
					
					PlayerPrefs.SetInt("zvuk",1);
					AudioListener.volume=1;
				}
				else if(hit.transform==DugmeMoreGames.transform){
					StartCoroutine(MoreGames());
				}
				else if(hit.transform==DugmeTutorial.transform){
					HolderZaTekstove.SetActive(false);
					HolderTutorijal.SetActive(true);
				}
				else if(hit.transform==DugmeUnlimited.transform){
					HolderUnlimited.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Calls MoreApps on the current Android activity; the call runs as soon as the coroutine
	/// starts.
	/// </summary>
	IEnumerator MoreGames(){
			using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject obj_Activity = 
					cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
			
				    obj_Activity.Call("MoreApps");
				}
			}
	
			yield return null;
	}
	
	IEnumerator PrikupiAppPrijatelje(){
		yield return null;
	}
	
	IEnumerator InviteFriends(){
		yield return null;
	}
	
	IEnumerator ChallengeFriends(){
		yield return null;
	}
	
	/// <summary>
	/// Reads the first four characters as single digits, so "3150" gives 3, 1, 5, 0. It stores them
	/// as boja1 to boja4 with challenge set to 1, then opens scene 1. A shorter string or a
	/// non-digit throws before anything is stored.
	/// </summary>
	public void PrimaChallenge(string boje){
		int b1 = System.Int32.Parse(boje.Substring(0,1));
		int b2 = System.Int32.Parse(boje.Substring(1,1));
		int b3 = System.Int32.Parse(boje.Substring(2,1));
		int b4 = System.Int32.Parse(boje.Substring(3,1));
		
		Debug.Log("Dobijene boje iz challengeta :"+b1+""+b2+""+b3+""+b4);
		
		PlayerPrefs.SetInt("challenge",1);
		PlayerPrefs.SetInt("boja1",b1);
		PlayerPrefs.SetInt("boja2",b2);
		PlayerPrefs.SetInt("boja3",b3);
		PlayerPrefs.SetInt("boja4",b4);
		
		GameObject.Find("Kupi").SendMessage("Obustavi");
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Calls facebook with the argument 4 on the current Android activity.
	/// </summary>
	IEnumerator Faceb(){
			using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject obj_Activity = 
					cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
			
				    obj_Activity.Call("facebook",4);
				}
			}
	
			yield return null;
	}
	
	IEnumerator Reklame(){
			using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject obj_Activity = 
					cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
			
				    obj_Activity.Call("reklame");
				}
			}
	
			yield return null;
	}
	
	/// <summary>
	/// Calls inicijalizacija on the current Android activity; Start decides whether this runs.
	/// </summary>
	IEnumerator Inicijalizacija(){
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject obj_Activity = 
				cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
		
			    obj_Activity.Call("inicijalizacija");
			}
		}
	
		yield return null;
	}
}
