using UnityEngine;

/// <summary>
/// Handles purchase results and forwards requests to the Android activity.
/// </summary>
public class Kupi : MonoBehaviour {

	public GameObject BuyHolder;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	
	public void Kupljeno(string s)
	{
		// "inapp" = 1 removes ad calls and bulb costs in Galavana; the scene reload makes the
		// current scene read it again.
		PlayerPrefs.SetInt("inapp",1);
		BuyHolder.SendMessage("Zavrseno");
		GameObject.Find ("Kupi").SendMessage("Obustavi");
		Application.LoadLevel(Application.loadedLevel);
	
	}
	
	public void Greska(string s)
	{
		// A failed purchase only closes the dialog and unlocks its input.
		BuyHolder.SendMessage("Zavrseno");
	}
	
	
	
	public void Obustavi()
	{
		//Hvatanje context-u
		using(var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
			using(var context = pluginClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				//Poziv funkcije koja se nalazi u dodatom klasu
				context.Call("ObustaviReklame");
			}
        }
			
	}
}
