/*
 * At Start, in edit mode and at runtime, builds a single quad mesh and assigns it to the required
 * MeshFilter. makePlane takes half-extents, so makePlane(1, 1) yields a 2 by 2 quad centred on the
 * origin, with UVs covering 0..1.
 */
using UnityEngine;




[RequireComponent(typeof(MeshRenderer))]

[RequireComponent (typeof (MeshFilter))]

[ExecuteInEditMode]
public class Geometry : MonoBehaviour {


    void Start () {


		makePlane (1, 1);

            
	}
	
	void makePlane(float sizeX, float sizeY) {
		Vector3[] verticies = { new Vector3(sizeX, sizeY, 0), new Vector3(sizeX, -sizeY, 0), new Vector3(-sizeX, -sizeY, 0), new Vector3(-sizeX, sizeY, 0) };
		int[] tris = { 0, 1, 3, 2, 3, 1 };
		Vector2[] uvs = { new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0), new Vector2(0, 1) };

        

		Mesh mesh = new Mesh ();
		
		mesh.vertices = verticies;
		mesh.triangles = tris;
		mesh.uv = uvs;
		mesh.RecalculateNormals ();
		
		GetComponent <MeshFilter>().mesh = mesh;
	}
}
