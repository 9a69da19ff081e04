/*
 * Maps the four mesh vertices onto the UV square (0.375,0.125) to (0.5,0.25), listed bottom-left,
 * bottom-right, top-left, top-right, then removes itself.
 */
using UnityEngine;

public class boja5 : MonoBehaviour {

	void Start () {
		
		MeshFilter mf=(MeshFilter)gameObject.GetComponent("MeshFilter");
		Mesh mesh=mf.mesh;
		
		Vector2 ptA=new Vector2(0.375f,0.125f);
		Vector2 ptB=new Vector2(0.5f,0.125f);
		Vector2 ptC=new Vector2(0.375f,0.25f);
		Vector2 ptD=new Vector2(0.5f,0.25f);
		mesh.uv=new Vector2[]{ptA,ptB,ptC,ptD};
		
		Destroy(this);
	}
	
	void Update () {
	
	}
}
