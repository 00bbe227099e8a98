/*
 * Builds and scrolls a tube-shaped mesh along a path, made of rings of quads whose position and
 * rotation come from PathController and whose radius, edge count and angles come from
 * ShapeController. TunnelRenderer keeps a fixed-size array of TunnelSegment objects and flat
 * vertex, index and UV lists that mirror them in the same order. StartTunnelRenderer must run
 * after Awake: it derives the segment count, builds the first segments, then schedules
 * UpdateTunnelMesh. That method recycles segments that fall behind the player into new ones at the
 * far end. The scratch transform and the UVIndex counter are shared with every segment built.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class TunnelRenderer : MonoBehaviour {
	/// <summary>
	/// Set in Awake; TunnelMaterial reaches the renderer's material slots through it.
	/// </summary>
	public static TunnelRenderer inst;
	
	/// <summary>
	/// Scratch child transform that TunnelSegment moves to each path point, so local ring offsets
	/// can be turned into world positions.
	/// </summary>
	Transform tTmp;
	
	MeshFilter meshFilter;
	Mesh mesh;
	
	public float startDistance;
	public float distance;
	/// <summary>
	/// Start of the next segment to build; it advances by spawnInterval for each segment, so
	/// segments tile the path end to end.
	/// </summary>
	float nextSpawnDistance;
	public float tunnelMeshUpdateFrequency = 0.1f;
	
	public float qualityFactor = 5;
	public float qualityMultiple = 5;
	
	public float spawnInterval = 10;
	public float tunnelFadeFactor = 1;
	
	public float fadeLength = 2;
	
	TunnelSegment[] tunnelSegments;
	
	List<Vector3> verts;
	List<int> tris;
	List<Vector2> uvs;
	List<Color> colors;
	Color[] vertColors;
	
	public float tunnelLengthMeters = 60;
	public int tunnelLength = 6;
	public int numTunnelSegments = 100;
	public float UVTiling = 2;
	public float UVIndex = 0;
	public bool fadeOut = true;
	
	Color32 white = new Color (1, 1, 1, 1);
	Color32 black = new Color (0, 0, 0, 0);
	
	//For T values for code readability
	private int i, j, k;
	
	void Awake () {
		inst = this;
		
		meshFilter = GetComponent<MeshFilter> ();
		mesh = meshFilter.sharedMesh;
		if(mesh == null){
			meshFilter.mesh = new Mesh();
			mesh = meshFilter.sharedMesh;
		}
		
		tTmp = new GameObject().transform; //Use only if needed
		tTmp.parent = this.transform;
		tTmp.name = "T Transform";
	}
	
	public void StartTunnelRenderer () {
		// With qualityFactor 5, qualityMultiple is 1/2^4 = 0.0625 and UVTiling is 16; with
		// tunnelLength 6 that gives 96 segments. Each segment is one edge length times 0.0625
		// long, and the texture repeats every 16 segments.
		qualityMultiple = 1f / Mathf.Pow(2f, qualityFactor - 1f);
		UVTiling = 1f / qualityMultiple;
		numTunnelSegments = Mathf.RoundToInt(UVTiling * tunnelLength);
		
		// ResetMesh sizes the array from the count computed above, and CreateTunnelSegments fills
		// it starting at the distance that ResetDistance set.
		ResetDistance();
		ResetMesh();
		CreateTunnelSegments();
		
		// The method is looked up by its string name, so this string must match UpdateTunnelMesh.
		// It first runs at once and then every tunnelMeshUpdateFrequency seconds.
		InvokeRepeating("UpdateTunnelMesh", 0, tunnelMeshUpdateFrequency);
	}
	
	public void UpdateTunnelRenderer () {
		
	}
	
	bool changedMesh;
	public void UpdateTunnelMesh () {
		changedMesh = false;
		//Remove old segments that fall behind the player, and copy the remainder of the array up.
		while(!tunnelSegments[0].CheckValid(Player.inst.distance - 6)) {
			changedMesh = true;
			PushTunnelSegmentsArray();
		}
		
		if(changedMesh) SetMesh();
		SetMesh();
	}
	
	public void ChangeGameMode () {
		ResetDistance();
		ResetMesh();
		CreateTunnelSegments();
	}
	
	public void StartGame () {
		
	}
	
	public void EndGame () {
		Debug.Log("End Game");
		ResetDistance();
		ResetMesh();
		CreateTunnelSegments();
	}
	
	void CreateTunnelSegments () {
		// The length comes from the edge length at distance 0 and the face count from the current
		// distance, so every initial segment has the same length and face count.
		spawnInterval = ShapeController.inst.GetEdgeLengthAtDist(0, 0, 1) * qualityMultiple;
		
		int triCount = 0;
		int faces = (int)ShapeController.inst.GetShapeEdgesAtDist(distance, false);
		// Each segment adds 12 vertices per face and the same number of indices. triCount is the
		// running vertex offset, so indices point into the shared list; with 4 faces, segment 0
		// uses 0–47 and segment 1 starts at 48.
		for(i = 0; i < tunnelSegments.Length; i++) {
			tunnelSegments[i] = new TunnelSegment(nextSpawnDistance, nextSpawnDistance + spawnInterval, triCount, faces, tTmp, this);
			
			verts.AddRange(tunnelSegments[i].verts);
			for(j = 0; j < 12 * tunnelSegments[i].numFaces; j++) {
				this.tris.Add(triCount + j);
			}
			triCount += (12 * tunnelSegments[i].numFaces);
			uvs.AddRange(tunnelSegments[i].uvs);
			nextSpawnDistance += spawnInterval;
		}
		
		SetMesh();
	}
	
	/// <summary>
	/// Vertices are assigned before triangles, so the indices set next are in range. The
	/// per-segment fade colors are only applied when fadeOut is set.
	/// </summary>
	void SetMesh () {
		mesh.vertices = verts.ToArray();
		mesh.SetTriangles(tris.ToArray(), 0);
		mesh.uv = uvs.ToArray();
		
		colors = new List<Color>();
		for(i = 0; i < tunnelSegments.Length; i++) {
			// With 96 segments the divisor is 47: segment 0 is white and segment 47 is black when
			// tunnelFadeFactor is 1. Later segments stay black because Color.Lerp clamps t to 1.
			Color col = Color.Lerp(Color.white, Color.black, i / ((tunnelSegments.Length * 0.5f) - 1) / tunnelFadeFactor);
			for(j = 0; j < tunnelSegments[i].verts.Length; j++) {
				colors.Add(col);
			}
		}
		if (fadeOut) mesh.colors = colors.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
	}
	
	void ResetDistance () {
		distance = startDistance;
		nextSpawnDistance = distance;
	}
	
	/// <summary>
	/// Starts with empty lists and sets UVIndex back to 0, so texture U restarts at the first tile
	/// for the rebuilt tunnel.
	/// </summary>
	void ResetMesh () {
		mesh.Clear();
		tunnelSegments = new TunnelSegment[numTunnelSegments];
		
		verts = new List<Vector3>();
		tris = new List<int>();
		uvs = new List<Vector2>();
		colors = new List<Color>();
		
		UVIndex = 0;
	}
	
	/// <summary>
	/// Removes segment 0's data from the front of the flat lists and shifts the remaining indices
	/// down by its index count. This works because every segment has equal vertex and index counts,
	/// so with 48 removed, index 48 becomes 0.
	/// </summary>
	void PushTunnelSegmentsArray () {
		mesh.Clear();
		//Remove tunnelSegments[0] and adjust each item after
		spawnInterval = ShapeController.inst.GetEdgeLengthAtDist(distance, 0, 1) * qualityMultiple;
		
		int faces = (int)ShapeController.inst.GetShapeEdgesAtDist(nextSpawnDistance, false);
		int removedTunnelSegmentTris = tunnelSegments[0].tris.Length;
		verts.RemoveRange(0, tunnelSegments[0].verts.Length);
		this.tris.RemoveRange(0, removedTunnelSegmentTris);
		uvs.RemoveRange(0, tunnelSegments[0].uvs.Length);
		for(i = 0; i < this.tris.Count; i++) {
			this.tris[i] -= removedTunnelSegmentTris;
		}
		
		// Array.Copy handles this overlapping shift within one array; the freed last slot is
		// filled next.
		System.Array.Copy(tunnelSegments, 1, tunnelSegments, 0, numTunnelSegments - 1);
		//Add new tunnelSegment at the end of the array
		tunnelSegments[numTunnelSegments - 1] = new TunnelSegment(nextSpawnDistance, nextSpawnDistance + spawnInterval, this.tris.Count, faces, tTmp, this);
		verts.AddRange(tunnelSegments[numTunnelSegments - 1].verts);
		int cTrisCount = this.tris.Count;
		for(j = 0; j < 12 * tunnelSegments[numTunnelSegments - 1].numFaces; j++) {
			this.tris.Add(j + cTrisCount);
		}
		uvs.AddRange(tunnelSegments[numTunnelSegments - 1].uvs);
		nextSpawnDistance += spawnInterval;
	}
}

/// <summary>
/// One ring of the tunnel between two path distances. For each face it takes two corners on the
/// start ring and two on the end ring and emits two triangles in both windings, giving 12 unshared
/// vertices per face.
/// </summary>
[System.Serializable]
public class TunnelSegment {
	public float startDistance;
	public float endDistance;
	public int numFaces;
	
	public Vector3[] verts;
	public int[] tris;
	public Vector2[] uvs;
	
	public TunnelSegment (float _startDistance, float _endDistance, int triCount, int _numFaces, Transform tTmp, TunnelRenderer tunnel) {
		startDistance = _startDistance;
		endDistance = _endDistance;
		numFaces = _numFaces;
		Vector3 a, b, c, f;
		float aOffsetAngle = ShapeController.inst.GetShapeAngleAtDist(startDistance, true);
		float bOffsetAngle = ShapeController.inst.GetShapeAngleAtDist(endDistance, true);
		float sRadius = ShapeController.inst.GetPipeRadiusAtDist(startDistance);
		float eRadius = ShapeController.inst.GetPipeRadiusAtDist(endDistance);
		
		//Set Transform Pos & Angle
		float fixedAngle1, fixedAngle2;
		float fixedAngleNext1, fixedAngleNext2;
		Vector3 sPos;
		Quaternion sRot;
		Vector3 ePos;
		Quaternion eRot;
		
		sPos = PathController.inst.GetPositionAtDist(startDistance);
		sRot = PathController.inst.GetRotationAtDist(startDistance);
		
		ePos = PathController.inst.GetPositionAtDist(endDistance);
		eRot = PathController.inst.GetRotationAtDist(endDistance);
		
		//UVs
		float uStart = (tunnel.UVIndex % tunnel.UVTiling) / tunnel.UVTiling;
		float uEnd = ((tunnel.UVIndex % tunnel.UVTiling) + 1) / tunnel.UVTiling;
		Vector2 a1 = new Vector2(uStart, 0);
		Vector2 a2 = new Vector2(uEnd, 0);
		Vector2 a3 = new Vector2(uStart, 1);
		Vector2 a4 = new Vector2(uEnd, 1);
		tunnel.UVIndex += 1;
		//---
		
		
		verts = new Vector3[numFaces * 12]; // 4 faces per quad, 3 verts per
		tris = new int[numFaces * 12]; //3 each
		uvs = new Vector2[numFaces * 12];
		for(int i = 0; i < numFaces; i++) {
			// A corner angle is the face angle times the face index, shifted back by 180 plus half
			// a face angle. With a 90 degree face angle, face 1 sits at 90 - 225 = -135 degrees.
			fixedAngle1 = aOffsetAngle * i;
			fixedAngleNext1 = aOffsetAngle * ShapeController.inst.GetRepeatingShapeIndexAtDist(startDistance, i + 1);
			fixedAngle2 = bOffsetAngle * i;
			fixedAngleNext2 = bOffsetAngle * ShapeController.inst.GetRepeatingShapeIndexAtDist(startDistance, i + 1);
			
			fixedAngle1 -= (180 + (aOffsetAngle * 0.5f));
			fixedAngleNext1 -= (180 + (aOffsetAngle * 0.5f));
			fixedAngle2 -= (180 + (bOffsetAngle * 0.5f));
			fixedAngleNext2 -= (180 + (bOffsetAngle * 0.5f));
			
			// The pose is restored before every Translate. Translate works in the transform's own
			// rotated space, so the offsets would otherwise pile up.
			tTmp.position = sPos;
			tTmp.rotation = sRot;
			// The angles are in degrees; the offset lies in the path's local XY plane at this radius.
			tTmp.Translate(new Vector3(sRadius * Mathf.Sin(Mathf.Deg2Rad * fixedAngle1), sRadius * Mathf.Cos(Mathf.Deg2Rad * fixedAngle1), 0));
			a = tTmp.position;
			
			tTmp.position = sPos;
			tTmp.rotation = sRot;
			tTmp.Translate(new Vector3(sRadius * Mathf.Sin(Mathf.Deg2Rad * fixedAngleNext1), sRadius * Mathf.Cos(Mathf.Deg2Rad * fixedAngleNext1), 0));
			c = tTmp.position;
			
			tTmp.position = ePos;
			tTmp.rotation = eRot;
			tTmp.Translate(new Vector3(eRadius * Mathf.Sin(Mathf.Deg2Rad * fixedAngle2), eRadius * Mathf.Cos(Mathf.Deg2Rad * fixedAngle2), 0));
			b = tTmp.position;
			
			tTmp.position = ePos;
			tTmp.rotation = eRot;
			tTmp.Translate(new Vector3(eRadius * Mathf.Sin(Mathf.Deg2Rad * fixedAngleNext2), eRadius * Mathf.Cos(Mathf.Deg2Rad * fixedAngleNext2), 0));
			f = tTmp.position;
			
			int j;
			List<Vector3> cVerts = new List<Vector3>();
			cVerts.Add(a);
			cVerts.Add(b);
			cVerts.Add(f);
			
			cVerts.Add(a);
			cVerts.Add(c);
			cVerts.Add(f);
			
			cVerts.Add(f);
			cVerts.Add(b);
			cVerts.Add(a);
			
			cVerts.Add(f);
			cVerts.Add(c);
			cVerts.Add(a);
			
			System.Array.Copy(cVerts.ToArray(), 0, verts, i * 12, 12);
			// Face i fills slots 12i to 12i+11 with sequential values offset by triCount, matching
			// where these vertices land in the renderer's list.
			for(j = i * 12; j < (i + 1) * 12; j++){
				tris[j] = j + triCount;	
			}
			
			List<Vector2> cUVs = new List<Vector2>();
			// The UVs follow the vertex order: a gets (uStart,0), b (uEnd,0), f (uEnd,1) and c
			// (uStart,1). U runs along the path and V across the face.
			cUVs.Add(a1);
			cUVs.Add(a2);
			cUVs.Add(a4);
			
			cUVs.Add(a1);
			cUVs.Add(a3);
			cUVs.Add(a4);
			
			cUVs.Add(a4);
			cUVs.Add(a2);
			cUVs.Add(a1);
			
			cUVs.Add(a4);
			cUVs.Add(a3);
			cUVs.Add(a1);
			
			System.Array.Copy(cUVs.ToArray(), 0, uvs, i * 12, 12);
		}
	}
	
	/// <summary>
	/// True while the segment starts at or beyond validDistance; the renderer passes the player's
	/// distance minus 6.
	/// </summary>
	public bool CheckValid (float validDistance) {
		if(startDistance < validDistance) return false;
		return true;
	}
}
