/*
 * Shakes this object's mesh: Start records each vertex's original position, and every frame each
 * vertex is set to its original plus a fresh random offset, then bounds are recalculated.
 */
using UnityEngine;

public class VertJitter : MonoBehaviour 
{
	public JitterVert[] jitterVerts;
	private Mesh mesh;
	public float jitterAmount = 0.2f;

	void Start () 
	{
		// MeshFilter.mesh returns this object's own mesh instance, so the shaking does not reach
		// other objects sharing the mesh.
		mesh = GetComponent <MeshFilter>().mesh;

		jitterVerts = new JitterVert [ mesh.vertices.Length ];
		for ( int i=0 ; i<mesh.vertices.Length ; i++ )
		{
			jitterVerts [i] = new JitterVert ( mesh.vertices[i] , jitterAmount );
			jitterVerts[i].originalVert = mesh.vertices[i];
		}
	}
	
	void Update () 
	{
		Vector3[] newVertPos = new Vector3 [ mesh.vertices.Length ];

		for ( int i=0 ; i<jitterVerts.Length ; i++ )
		{
			jitterVerts [i].Update();
			newVertPos[i] = jitterVerts[i].vert;
		}
		mesh.vertices = newVertPos;
		mesh.RecalculateBounds();
	}
}

[System.Serializable]
public class JitterVert
{
	public Vector3 vert;
	public Vector3 originalVert;
	public Vector3 targetOffset;
	public float offsetMagnitude;
	public float tweenPos;
	public float tweenSpeed;

	public float tweenSinePos;
	public float tweenSineSpeed;
	
	public JitterVert ( Vector3 newOriginalVert , float newOffsetMagnitude )
	{
		originalVert = newOriginalVert;
		offsetMagnitude = newOffsetMagnitude;
		tweenSineSpeed = Random.Range ( 0.5f , 1.5f );
	}
	
	public void Update ()
	{
		// The offset is uniform in a cube of half-size offsetMagnitude: with 0.2, each axis moves
		// by between -0.2 and 0.2.
		vert = originalVert + new Vector3 ( Random.Range( -offsetMagnitude , offsetMagnitude ) , Random.Range( -offsetMagnitude , offsetMagnitude ) , Random.Range( -offsetMagnitude , offsetMagnitude ) );
	}
}
