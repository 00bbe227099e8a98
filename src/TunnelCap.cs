/*
 * Builds a flat ring of quads at its inherited distance, matching the tunnel's edge count and
 * radius from ShapeController, and places it on the path through PathController. It also fades its
 * material colour each frame while a colour tween is running. CreateTunnelCap must be called again
 * for the ring to follow later shape or radius changes.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]

public class TunnelCap : PathSlave {
	
	/// <summary>
	/// The new modifier hides the inherited renderer member.
	/// </summary>
	new Renderer renderer;
	MeshFilter meshFilter;
	Mesh mesh;
	MeshCollider meshCollider;
	public float height = 5;
	
	float colorTweenTimer;
	float colorTweenTime;
	public Color currentColor;
	Color targetColor;
	Color lastTargetColor;
	
	float angleA;
	float angleB;
	float bottomRadius;
	float topRadius;
	
	float numFaces;
	
	float segmentArcLength;
	
	public override void Awake(){
		renderer = GetComponent<Renderer>();
		meshFilter = GetComponent<MeshFilter>();
		meshCollider = GetComponent<MeshCollider>();
		mesh = meshFilter.sharedMesh;
		base.Awake();
	}
	
	public void CreateTunnelCap(){
		ClearTunnelCap();
		
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		List<Vector2> UVs = new List<Vector2>();
		
		// Uses the rounded-up whole edge count, while segmentArcLength takes the fractional tween
		// angle. With 3.5 edges, this gives 3 faces of about 102.86 degrees each.
		numFaces = (int)ShapeController.inst.GetShapeEdgesAtDist(distance);
		
		segmentArcLength = ShapeController.inst.GetShapeAngleAtDist(distance, true);
		
		Vector3 _BL = Vector3.zero;
		Vector3 _BR = Vector3.zero;
		Vector3 _TL = Vector3.zero;
		Vector3 _TR = Vector3.zero;
		
		Vector2 uv00 = new Vector2(0,0);
		Vector2 uv10 = new Vector2(1,0);
		Vector2 uv11 = new Vector2(1,1);
		Vector2 uv01 = new Vector2(0,1);
		
		mesh.Clear();
		
		for(int i = 0; i < numFaces; i++){
			angleA = segmentArcLength * i;
			angleB = segmentArcLength * i+segmentArcLength;
			
			// Centres the first face on 180 degrees, which is (0,-r) because x uses sin and y uses
			// cos. With 4 faces, face 0 runs from 135 to 225 degrees.
			angleA += 180f-segmentArcLength*0.5f;
			angleB += 180f-segmentArcLength*0.5f;
			
			// The two radii lie height apart and are centred on the pipe radius; bottomRadius is
			// the outer one.
			bottomRadius = ShapeController.inst.GetPipeRadiusAtDist(distance) + height*0.5f;
			topRadius = ShapeController.inst.GetPipeRadiusAtDist(distance) - height*0.5f;
			
			_BL = new Vector3(bottomRadius * Mathf.Sin(Mathf.Deg2Rad * angleA),bottomRadius * Mathf.Cos(Mathf.Deg2Rad * angleA), 0);
			_TL = new Vector3(topRadius * Mathf.Sin(Mathf.Deg2Rad * angleA),topRadius * Mathf.Cos(Mathf.Deg2Rad * angleA), 0);
			
			_BR = new Vector3(bottomRadius * Mathf.Sin(Mathf.Deg2Rad * angleB),bottomRadius * Mathf.Cos(Mathf.Deg2Rad * angleB), 0);
			_TR = new Vector3(topRadius * Mathf.Sin(Mathf.Deg2Rad * angleB),topRadius * Mathf.Cos(Mathf.Deg2Rad * angleB), 0);
			
			// Each face adds four vertices, so faceStart equals 4*i on both branches.
			int faceStart = 0;
			
			if (i==0) {
				faceStart = 0;
			}
			else {
				faceStart = vertices.Count;
			}
			
			vertices.Add(_BL);
			vertices.Add(_BR);
			vertices.Add(_TR);
			vertices.Add(_TL);
			
			triangles.Add(faceStart);
			triangles.Add(faceStart+1);
			triangles.Add(faceStart+2);
			
			triangles.Add(faceStart+2);
			triangles.Add(faceStart+3);
			triangles.Add(faceStart);
			
			// Each face is mapped onto the full 0 to 1 UV square.
			UVs.AddRange (new List<Vector2>
			{
				uv00,
				uv10,
				uv11,
				uv01
			});
			
		}
		
		mesh.vertices = vertices.ToArray();
		mesh.SetTriangles(triangles.ToArray(), 0);
		
		mesh.uv = UVs.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		// The MeshCollider is optional and is updated only if one exists.
		if(meshCollider){
			meshCollider.sharedMesh = mesh;
		}
		myTransform.position = PathController.inst.GetPositionAtDist(distance);
		myTransform.rotation = PathController.inst.GetRotationAtDist(distance);
		
	}
	
	public void ClearTunnelCap(){
		// A fresh mesh is assigned, and the mesh field has to be re-read so that later edits go to
		// it.
		meshFilter.mesh = new Mesh();
		mesh = meshFilter.sharedMesh;
		if(meshCollider){
			meshCollider.sharedMesh = null;
		}
		
		mesh.Clear();
		
	}
	
	public void UpdateTunnelCap(){
		// The fade runs until the timer reaches colorTweenTime; with a time of 0 the condition is
		// false at once, so SetColor is never called.
		if(colorTweenTimer < colorTweenTime){
			colorTweenTimer += Time.deltaTime;
			SetColor(Color.Lerp(lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
		}
	}
	
	public void SetColor(Color newColor){
		currentColor = newColor;
		renderer.materials[0].SetColor("_Color", currentColor);
	}
	
	public void TweenColor(Color newColor, float time){
		// Each fade starts from whatever colour is showing now.
		lastTargetColor = currentColor;
		targetColor = newColor;
		colorTweenTime = time;
		colorTweenTimer = 0;
	}
}
