using UnityEngine;

/// <summary>
/// Stores a colour and a fully transparent colour; it does nothing each frame.
/// </summary>
public class VidljivostRez : MonoBehaviour {

	Color boja=new Color();
	Color transparentno=new Color(0,0,0,0);
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
