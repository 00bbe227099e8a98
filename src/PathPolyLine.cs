/*
 * Builds the same ring of numFaces quads as PathPolyFace, but turned a further 180 degrees and
 * with u coordinates that grow from face to face instead of repeating 0–1 on each face.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent ( typeof ( MeshFilter ))]
[RequireComponent ( typeof ( MeshRenderer ))]
public class PathPolyLine : PathPoly
{
	public float angleA;
	public float angleB;
	public float bottomRadius;
	public float topRadius;
	public float segmentArcLength;
	
	public override void Awake ()
	{
		base.Awake();
	}

	public override void Start ()
	{
		base.Start();
	}
	
	public override void Update ()
	{
		base.Update();
	}

	public override void DrawMesh ()
	{
		ClearMesh();
		
		verts = new List<Vector3>();
		tris = new List<int>();
		uvs = new List<Vector2>();
		
		segmentArcLength = 360f/numFaces;
		Vector3 ABottom = Vector3.zero;
		Vector3 BBottom = Vector3.zero;
		Vector3 ATop = Vector3.zero;
		Vector3 BTop = Vector3.zero;
		Vector2 uvBottomLeft = new Vector2 ( 0 , 0 );
		Vector2 uvBottomRight = new Vector2 ( 1 , 0 );
		Vector2 uvTopRight = new Vector2 ( 1 , 1 );
		Vector2 uvTopLeft = new Vector2 ( 0 , 1 );

		mesh.Clear();
		
		for ( float faceSegment = 0; faceSegment < numFaces ; faceSegment++ )
		{
			// u and v are this face's left and right u; for numFaces 4 the pairs are (0,0),
			// (0.25,0.5), (1,1.5) and (2.25,3).
			u = faceSegment * ( faceSegment / numFaces );
			v = ( faceSegment + 1f ) * ( faceSegment / numFaces );
			uvBottomLeft = new Vector2 ( u , 0 );
			uvBottomRight = new Vector2 ( v , 0 );
			// The top edge takes u and v at the same ends as the bottom edge.
			uvTopRight = new Vector2 ( v , 1 );
			uvTopLeft = new Vector2 ( u , 1 );
			angleA = segmentArcLength * faceSegment;
			angleB = segmentArcLength * faceSegment + segmentArcLength;

			// Snaps the far end of a partial last segment to angle 0 when numFaces is fractional,
			// closing the ring.
			if ( faceSegment > numFaces - 1 )
			{
				angleB = 0;
			}
			// The two shifts add up to 360 minus half an arc, so segment 0 is centered on +y: with
			// 4 faces it spans 315° to 405°, a flat face at the top.
			angleA += 180f;
			angleB += 180f;

			angleA += 180f - ( segmentArcLength * 0.5f );
			angleB += 180f - ( segmentArcLength * 0.5f );
			// When width exceeds radius, the inner radius goes negative and the inner edge crosses
			// to the opposite side of the center.
			bottomRadius = radius * 0.5f + width * 0.5f;
			topRadius = radius * 0.5f - width * 0.5f;
			
			ABottom = new Vector3 ( bottomRadius * Mathf.Sin ( Mathf.Deg2Rad * angleA ) , bottomRadius * Mathf.Cos ( Mathf.Deg2Rad * angleA ) , 0 );
			ATop = new Vector3 ( topRadius * Mathf.Sin ( Mathf.Deg2Rad * angleA ) , topRadius * Mathf.Cos ( Mathf.Deg2Rad * angleA ) , 0 );
			BBottom = new Vector3 ( bottomRadius * Mathf.Sin ( Mathf.Deg2Rad * angleB ) , bottomRadius * Mathf.Cos ( Mathf.Deg2Rad * angleB ) , 0 );
			BTop = new Vector3 ( topRadius * Mathf.Sin ( Mathf.Deg2Rad * angleB ) , topRadius * Mathf.Cos ( Mathf.Deg2Rad * angleB ) , 0 );

			// Draw tube segment
			int startIndex = 0;
			
			startIndex = verts.Count;
			verts.Add ( ABottom );
			verts.Add ( BBottom );
			verts.Add ( BTop );
			verts.Add ( ATop );
			
			// Each quad is two triangles sharing the 0–2 diagonal, wound as in PathPolyFace.
			tris.Add ( startIndex + 0 );
			tris.Add ( startIndex + 1 );
			tris.Add ( startIndex + 2 );
			tris.Add ( startIndex + 2 );
			tris.Add ( startIndex + 3 );
			tris.Add ( startIndex + 0 );
			
			uvs.AddRange ( new List<Vector2> { uvBottomLeft , uvBottomRight , uvTopRight , uvTopLeft } );
		}
		
		// Vertices are set before triangles because triangle indices are checked against the
		// vertex count.
		mesh.vertices = verts.ToArray();
		mesh.SetTriangles(tris.ToArray(), 0);
		mesh.uv = uvs.ToArray();
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
	}
}
