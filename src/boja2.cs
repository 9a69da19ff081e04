/*
 * Maps this object's mesh onto the UV square (0.5,0) to (0.75,0.25) of its texture, then destroys
 * the script so it runs once.
 */
using UnityEngine;

public class boja2 : MonoBehaviour {
	
	void Start () {
		
		MeshFilter mf=(MeshFilter)gameObject.GetComponent("MeshFilter");
		Mesh mesh=mf.mesh;
		
		Vector2 ptA=new Vector2(0.5f,0);
		Vector2 ptB=new Vector2(0.75f,0);
		Vector2 ptC=new Vector2(0.75f,0.25f);
		Vector2 ptD=new Vector2(0.5f,0.25f);
		mesh.uv=new Vector2[]{ptA,ptB,ptD,ptC};
		
		Destroy(this);
	}
	
	void Update () {
	}
}
