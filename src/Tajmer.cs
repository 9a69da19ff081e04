using UnityEngine;

public class Tajmer : MonoBehaviour {

	public GameObject GameOverHolder;
	public TextMesh vremetext;

	private float vreme = 200.5f;
	 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(vreme>0){
			vreme-=Time.deltaTime;
			vremetext.text = vreme.ToString("n0");
		}
		else{
			// Once vreme reaches zero or below, this is activated on every frame.
			GameOverHolder.SetActive (true);
		}
	}
}
