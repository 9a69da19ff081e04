/*
 * Pause menu that sets the time scale back to normal whenever it closes and toggles sound, saving
 * the choice under "zvuk". End Game may spend one "sijalice", then resets "skor" and loads scene
 * 0. Every button uses the same raycast click check, and More Games calls a method on the Android
 * activity.
 */
using UnityEngine;
using System.Collections;

public class Pauza : MonoBehaviour {

	public GameObject iksic;
	public GameObject DugmeResume;
	public GameObject DugmeSoundOn;
	public GameObject DugmeSoundOff;
	public GameObject DugmeEndGame;
	public GameObject DugmeMoreGames;

	// Use this for initialization
	void Start () {
		// A missing "zvuk" key reads 0, so sound shows as off. Only the buttons are set here, not
		// AudioListener.volume.
		if(PlayerPrefs.GetInt("zvuk")==1){
			Debug.Log ("Ukljucen zvuk");
			DugmeSoundOn.SetActive (true);
			DugmeSoundOff.SetActive (false);
		}
		else{
			Debug.Log ("Iskljucen zvuk");
			DugmeSoundOn.SetActive (false);
			DugmeSoundOff.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find ("Kupi").SendMessage ("Obustavi");
			// Each close path sets timeScale to 1, so the game runs at normal speed afterward.
			Time.timeScale = 1;
			gameObject.SetActive(false);
		}
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition);
			if (Physics.Raycast( ray, out hit)){
				if(hit.transform==iksic.transform || hit.transform==DugmeResume.transform){
					Time.timeScale = 1;
					gameObject.SetActive(false);
				}
				else if(hit.transform==DugmeEndGame.transform){
					Time.timeScale = 1;
					// A unit is spent only when "inapp" is not 1 and "klik" is not 0. If the new
					// count is exactly 4 (5 down to 4), a time one day ahead is stored in "vreme"
					// as DateTime.ToBinary text; other counts leave it unchanged.
					if(PlayerPrefs.GetInt("inapp")!=1 && PlayerPrefs.GetInt ("klik")!=0){
						int sijal=PlayerPrefs.GetInt("sijalice");
						sijal-=1;
						if(sijal==4){
							System.DateTime dt=System.DateTime.Now.AddDays(1);
							PlayerPrefs.SetString("vreme",dt.ToBinary().ToString());
						}
						PlayerPrefs.SetInt("sijalice",sijal);
					}
					PlayerPrefs.SetInt("skor",0);
					Application.LoadLevel(0);
					gameObject.SetActive(false);
				}
				else if(hit.transform==DugmeMoreGames.transform){
					StartCoroutine(MoreGames());
				}
				else if(hit.transform==DugmeSoundOn.transform){
					Debug.Log ("Iskljucujem zvuk");
					DugmeSoundOn.SetActive (false);
					DugmeSoundOff.SetActive (true);
					PlayerPrefs.SetInt("zvuk",0);
					AudioListener.volume=0;
				}
				else if(hit.transform==DugmeSoundOff.transform){
					Debug.Log ("Ukljucujem zvuk");
					DugmeSoundOff.SetActive (false);
					DugmeSoundOn.SetActive (true);
					PlayerPrefs.SetInt("zvuk",1);
					AudioListener.volume=1;
				}
			}
		}

	}

	IEnumerator MoreGames(){

		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject obj_activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				//more games signal
				obj_activity.Call ("MoreApps");
			}
		}
		yield return null;
	}

}
