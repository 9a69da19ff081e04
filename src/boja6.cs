/*
 * Maps the four mesh vertices onto the UV square (0.75,0) to (0.875,0.125), listed bottom-left,
 * bottom-right, top-left, top-right, then removes itself.
 */
using UnityEngine;

public class boja6 : MonoBehaviour {

	void Start () {
		
		MeshFilter mf=(MeshFilter)gameObject.GetComponent("MeshFilter");
		Mesh mesh=mf.mesh;
		
		Vector2 ptA=new Vector2(0.75f,0);
		Vector2 ptB=new Vector2(0.875f,0);
		Vector2 ptC=new Vector2(0.75f,0.125f);
		Vector2 ptD=new Vector2(0.875f,0.125f);
		mesh.uv=new Vector2[]{ptA,ptB,ptC,ptD};
		
		Destroy(this);
	}
	
	void Update () {
		
	}
}
