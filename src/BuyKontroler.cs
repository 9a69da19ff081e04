/*
 * Purchase confirmation dialog: No, the close button or Escape hides it. Yes calls the activity's
 * "KlikNaKupi" and blocks all input until Zavrseno runs. Kupi sends Zavrseno after either a
 * successful purchase or an error.
 */
using UnityEngine;
using System.Collections;

public class BuyKontroler : MonoBehaviour {

	public GameObject DugmeYes;
	public GameObject DugmeNo;
	public GameObject DugmeIksic;
	/// <summary>
	/// While this is false, clicks and Escape are ignored, so the dialog cannot be dismissed during
	/// a pending purchase.
	/// </summary>
	bool kontrola = true;
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0) && kontrola)
		{
			RaycastHit hit;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.transform == DugmeNo.transform)
				{
					this.gameObject.SetActive(false);
				}
				else if(hit.transform == DugmeIksic.transform)
				{
					this.gameObject.SetActive(false);
				}
				else if(hit.transform == DugmeYes.transform)
				{
					StartCoroutine(Kupi());
				}
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape) && kontrola)
		{
			this.gameObject.SetActive(false);
		}
	}
	
	IEnumerator Kupi()
	{
		kontrola = false;
		
		//Hvatanje context-u
		using(var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
			using(var context = pluginClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				//Poziv funkcije koja se nalazi u dodatom klasu
				context.Call("KlikNaKupi");
			}
        }
		
		yield return null;
	}
	
	public void Zavrseno()
	{
		// Input is unlocked again before hiding, so the dialog works normally the next time it is
		// shown.
		kontrola = true;
		this.gameObject.SetActive(false);
	}
}
