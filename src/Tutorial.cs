/*
 * Three-page tutorial paged by Back and Forward buttons. Back on page 1, Forward on page 3 and
 * Escape each close it, and Escape also notifies "Kupi". Closing shows HolderZaTekstove unless
 * "inapp" is 1. Forward on page 3 and Escape put page 1 back, so the next opening starts there.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject Tutorial1;
	public GameObject Tutorial2;
	public GameObject Tutorial3;
	public GameObject DugmeBack;
	public GameObject DugmeForw;
	public GameObject HolderZaTekstove;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition);
			if (Physics.Raycast( ray, out hit)){
				if(hit.transform==DugmeBack.transform){
					// Pages are checked in order 1, 2, 3 by activeSelf, so the paging expects one
					// active page; with none active, the click does nothing.
					if(Tutorial1.activeSelf){
						if(PlayerPrefs.GetInt ("inapp")!=1){
							HolderZaTekstove.SetActive(true);
						}
						gameObject.SetActive(false);
					}
					else if(Tutorial2.activeSelf)
					{
						Tutorial2.SetActive(false);
						Tutorial1.SetActive(true);
					}
					else if(Tutorial3.activeSelf){
						Tutorial2.SetActive(true);
						Tutorial3.SetActive(false);
					}
				}
				if(hit.transform==DugmeForw.transform){
					if(Tutorial1.activeSelf){
						Tutorial2.SetActive(true);
						Tutorial1.SetActive(false);
					}
					else if(Tutorial2.activeSelf){
						Tutorial2.SetActive(false);
						Tutorial3.SetActive(true);
					}
					else if(Tutorial3.activeSelf){
						Tutorial1.SetActive(true);
						Tutorial3.SetActive(false);
						if(PlayerPrefs.GetInt ("inapp")!=1){
							HolderZaTekstove.SetActive(true);
						}
						gameObject.SetActive(false);
					}
				}
			}
		}
       if(Input.GetKeyDown(KeyCode.Escape))
       {
			GameObject.Find ("Kupi").SendMessage ("Obustavi");
			Tutorial1.SetActive(true);
			Tutorial2.SetActive(false);
			Tutorial3.SetActive(false);
		    if(PlayerPrefs.GetInt ("inapp")!=1){
				HolderZaTekstove.SetActive(true);
			}
			gameObject.SetActive(false);
       }
	}
}
