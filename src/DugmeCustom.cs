/*
 * Maps this object's mesh onto the texture rectangle from UV (0,0) to (0.46,0.16), then removes
 * the script.
 */
using UnityEngine;

public class DugmeCustom : MonoBehaviour {
	
	void Start () {
		
		MeshFilter mf=(MeshFilter)gameObject.GetComponent("MeshFilter");
		Mesh mesh=mf.mesh;
			
		Vector2 ptA=new Vector2(0,0);
		Vector2 ptB=new Vector2(0.46f,0);
		Vector2 ptC=new Vector2(0.46f,0.16f);
		Vector2 ptD=new Vector2(0,0.16f);
		mesh.uv=new Vector2[]{ptA,ptB,ptD,ptC};
		
		Destroy(this);
	}
	
	void Update () {
	}
	
}
