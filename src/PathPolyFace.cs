/*
 * Rebuilds a flat ring of numFaces quads in the local XY plane, with the outer edge at
 * (radius+width)/2 and the inner edge at (radius-width)/2 from the center; every quad carries the
 * full 0–1 texture.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent ( typeof ( MeshRenderer ))]
[RequireComponent ( typeof ( MeshFilter ))]
public class PathPolyFace : PathPoly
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
			angleA = segmentArcLength * faceSegment;
			angleB = segmentArcLength * faceSegment + segmentArcLength;
			
			// Only a fractional count runs a last, partial segment; snapping its far end to 0
			// closes the ring, so with numFaces 3.5 the fourth segment ends where the first
			// begins.
			if ( faceSegment > numFaces - 1 )
			{
				angleB = 0;
			}
			
			// Shifting by 180 minus half an arc centers segment 0 on 180°, which the Sin/Cos
			// layout puts on -y: with 4 faces it spans 135° to 225°, a flat face at the bottom.
			angleA += 180f - ( segmentArcLength * 0.5f );
			angleB += 180f - ( segmentArcLength * 0.5f );
			// With radius 5 and width 5 the outer radius is 5 and the inner 0, so every inner
			// vertex sits at the center.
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
			
			// Two triangles per quad, 0-1-2 and 2-3-0, over outer A, outer B, inner B and inner A.
			tris.Add ( startIndex + 0 );
			tris.Add ( startIndex + 1 );
			tris.Add ( startIndex + 2 );
			
			tris.Add ( startIndex + 2 );
			tris.Add ( startIndex + 3 );
			tris.Add ( startIndex + 0 );
			
			uvs.AddRange ( new List<Vector2> { uvBottomLeft , uvBottomRight , uvTopRight , uvTopLeft } );
		}
		
		mesh.vertices = verts.ToArray();
		mesh.SetTriangles(tris.ToArray(), 0);
		mesh.uv = uvs.ToArray();
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
	}
}
