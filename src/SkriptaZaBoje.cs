/*
 * Turns four inspector values into a UV rectangle on this object's mesh, then removes itself after
 * one run.
 */
using UnityEngine;

public class SkriptaZaBoje : MonoBehaviour {
	
	public float pocetnaX;
	public float pocetnaY;
	public float velicinaX;
	public float velicinaY;
	
	private int velicinaslike=2048;
	
	void Start () {
		// Dividing by 2048 maps the values into the 0 to 1 UV range, so a pocetnaX of 1024 becomes
		// 0.5.
		pocetnaX=pocetnaX/velicinaslike;
		pocetnaY=pocetnaY/velicinaslike;
		velicinaX=velicinaX/velicinaslike;
		velicinaY=velicinaY/velicinaslike;
		
		MeshFilter mf=(MeshFilter)gameObject.GetComponent("MeshFilter");
		Mesh mesh=mf.mesh;
		
		Vector2 ptA=new Vector2(pocetnaX,pocetnaY);
		Vector2 ptB=new Vector2(pocetnaX+velicinaX,pocetnaY);
		Vector2 ptC=new Vector2(pocetnaX,pocetnaY+velicinaY);
		Vector2 ptD=new Vector2(pocetnaX+velicinaX,pocetnaY+velicinaY);
		// The mesh must have exactly four vertices, since mesh.uv has to match the vertex count.
		mesh.uv=new Vector2[]{ptA,ptB,ptC,ptD};
		
		Destroy(this);
	}
	
	void Update () {
	
	}	
}
