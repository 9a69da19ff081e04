using UnityEngine;

/// <summary>
/// Same as DugmeCustom, but uses the atlas band from 0.21 to 0.37 in V.
/// </summary>
public class DugmeGlobal : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		MeshFilter mf=(MeshFilter)gameObject.GetComponent("MeshFilter");
		Mesh mesh=mf.mesh;
		
		Vector2 ptA=new Vector2(0,0.21f);
		Vector2 ptB=new Vector2(0.46f,0.21f);
		Vector2 ptC=new Vector2(0.46f,0.37f);
		Vector2 ptD=new Vector2(0,0.37f);
		mesh.uv=new Vector2[]{ptA,ptB,ptD,ptC};
		
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
