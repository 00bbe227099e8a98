/*
 * Builds a tube-shaped strip of quad faces that follows the path, starting at distance and running
 * forward for numTunnelSegments segments. StartPulse derives the segment count from qualityFactor
 * and tunnelLength and builds the first mesh. After that, each UpdatePulse (which subclasses call
 * after moving distance) throws the whole mesh away and rebuilds it: ResetMesh empties the lists,
 * CreateTunnelSegments creates every PulseSegment and appends its data, and SetMesh uploads the
 * lists. Each PulseSegment reads shape, radius and path data at its two ends and uses the shared
 * tTmp transform to turn frame-local offsets into world positions. Awake must run before any of
 * this because every step writes to mesh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Pulse : MonoBehaviour {

	public float pulseLifeTime = 5f;
	public float pulseMeshUpdateFrequency = 0.05f;

	/// <summary>
	/// Each step of qualityFactor halves the segment length and doubles the segment count (see
	/// StartPulse).
	/// </summary>
	public float qualityFactor = 5;
	/// <summary>
	/// Fraction of a shape edge's length used as one segment's length; StartPulse recomputes it
	/// from qualityFactor.
	/// </summary>
	private float qualityMultiple = 5;

	/// <summary>
	/// Scratch transform that every PulseSegment moves and rotates to compute vertex positions; it
	/// is parented to this object.
	/// </summary>
	private Transform tTmp;
	private MeshFilter meshFilter;
	private Mesh mesh;
	public float pulseLifeTimer;
	public AnimationCurve pulseLifeTimeFade;

	/// <summary>
	/// Length of one segment along the path, recomputed on each build.
	/// </summary>
	private float spawnInterval = 10;
	
	public float startDistance;
	public float distance;
	private float nextSpawnDistance;
	
	/// <summary>
	/// Pulse length in whole edge lengths, before qualityFactor subdivides it.
	/// </summary>
	public int tunnelLength = 6;
	private int numTunnelSegments = 100;
	
	/// <summary>
	/// Reallocated by ResetMesh with numTunnelSegments slots, so its length always follows the last
	/// StartPulse.
	/// </summary>
	private PulseSegment[] tunnelSegments;

	// New Mesh Variables
	private List<Vector3> verts;
	private List<int> tris;
	private List<Vector2> uvs;
	private List<Color32> vertexColors;

	/// <summary>
	/// Number of segments in one horizontal UV and colour cycle; StartPulse sets it equal to
	/// numTunnelSegments.
	/// </summary>
	public float UVTiling = 2;
	/// <summary>
	/// Running segment counter that each PulseSegment constructor reads and then increments;
	/// nothing shown resets it.
	/// </summary>
	public float UVIndex;

	private void Awake(){
		meshFilter = GetComponent<MeshFilter>();
		// Reads the shared mesh, or creates and assigns one, so that mesh and the filter refer to
		// the same instance that later calls rewrite.
		mesh = meshFilter.sharedMesh;
		if (mesh == null) {
			meshFilter.mesh = new Mesh ();
			mesh = meshFilter.sharedMesh;
		}
		
		// Prepare temporary Transform object
		tTmp = new GameObject().transform;
		tTmp.parent = transform;
		tTmp.name = "T Transform";
	}

	public virtual void StartPulse(){
		// With qualityFactor 5, qualityMultiple = 1/2^4 = 0.0625 and numTunnelSegments = round(6 *
		// 16) = 96, so each segment is 1/16 of an edge length. Because UVTiling also becomes 96
		// and each rebuild advances UVIndex by 96, every segment slot keeps the same UV strip from
		// frame to frame.
		qualityMultiple = 1/Mathf.Pow (2f, qualityFactor-1f);
		numTunnelSegments = Mathf.RoundToInt (tunnelLength * (1/qualityMultiple));
		UVTiling = numTunnelSegments;
		ResetMesh ();
		CreateTunnelSegments ();
	}
	public virtual void UpdatePulse(){
		UpdatePulseMesh ();
	}
	
	/// <summary>
	/// Also resets nextSpawnDistance, so the next build starts at the new position.
	/// </summary>
	public void SetDistance (float newDistance){
		distance = newDistance;
		nextSpawnDistance = distance;
	}
	
	/// <summary>
	/// Full rebuild: the order matters because CreateTunnelSegments appends to lists and would
	/// otherwise keep adding to the previous frame's data.
	/// </summary>
	private void UpdatePulseMesh(){
		ResetMesh ();
		CreateTunnelSegments ();
		SetMesh ();
	}
	
	/// <summary>
	/// Empties the mesh and lists; nothing is drawn until the next build.
	/// </summary>
	public void ChangeGameMode(){
		ResetMesh ();
	}
	
	/// <summary>
	/// Requires freshly reset lists and a tunnelSegments array from ResetMesh. Segment i starts at
	/// distance + i * spawnInterval, and its vertices, indices, UVs and colours are appended in the
	/// same order, so all four lists stay the same length.
	/// </summary>
	private void CreateTunnelSegments(){
	nextSpawnDistance = distance;

		// Segment length is read at the pulse's position and scaled by qualityMultiple.
		spawnInterval = ShapeController.inst.GetEdgeLengthAtDist (distance, 0, 1) * qualityMultiple;

		int triStart = 0;
		// The face count is sampled at the pulse's position, and every segment uses that count.
		int numFaces = (int) ShapeController.inst.GetShapeEdgesAtDist(nextSpawnDistance);
		// Every segment takes numFaces * 12 entries in each list. For example, 96 segments of 3
		// faces give 3456 vertices.
		for (int i = 0; i < tunnelSegments.Length; ++i)
		{
			tunnelSegments[i] = new PulseSegment(distance + i * spawnInterval, spawnInterval, triStart, numFaces, tTmp, this);
			
			verts.AddRange(tunnelSegments[i].verts);
			
			// Vertices are never shared, so indices simply count up from triStart. triStart then
			// grows by 12 per face, which keeps the indices in line with the vertex list.
			for (int j = 0; j < 12 * tunnelSegments[i].numFaces; ++j)
			{
				tris.Add(triStart + j);
			}
			
			triStart += 12 * tunnelSegments[i].numFaces;
			
			uvs.AddRange(tunnelSegments[i].uvs);

			vertexColors.AddRange(tunnelSegments[i].vertexColors);

			nextSpawnDistance += spawnInterval;
		}
		SetMesh ();
	}
	
	/// <summary>
	/// Vertices go in before triangles because Unity rejects triangle indices that point past the
	/// current vertex count; the UV and colour arrays must match the vertex count.
	/// </summary>
	private void SetMesh(){
		mesh.vertices = verts.ToArray();
		mesh.SetTriangles (tris.ToArray(), 0);
		mesh.uv = uvs.ToArray();
		mesh.colors32 = vertexColors.ToArray ();

		// Shading of Faces
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		mesh.Optimize();
	}
	
	/// <summary>
	/// Allocates empty lists and a new segment array. StartPulse must set numTunnelSegments first,
	/// or the default of 100 slots is used.
	/// </summary>
	private void ResetMesh(){
		mesh.Clear();
		tunnelSegments = new PulseSegment[numTunnelSegments];
		verts = new List<Vector3>();
		tris = new List<int>();
		uvs = new List<Vector2>();
		vertexColors = new List<Color32>();
	}
	
	/// <summary>
	/// Shifts the strip forward by one segment instead of rebuilding it. It drops segment 0's
	/// vertices and indices, moves the array down one slot and appends one new segment at
	/// nextSpawnDistance.
	/// </summary>
	private void RecreatePulseSegmentsArray(){
		mesh.Clear();

		spawnInterval = ShapeController.inst.GetEdgeLengthAtDist(distance, 0, 1) * qualityMultiple;

		int numFaces = (int) ShapeController.inst.GetShapeEdgesAtDist(nextSpawnDistance);
		// Each segment has as many indices as vertices (12 per face), so this count is also the
		// vertex offset to remove.
		int spawnIntervalIdxLength = tunnelSegments[0].tris.Length;

		verts.RemoveRange (0, tunnelSegments[0].verts.Length);
		tris.RemoveRange (0, spawnIntervalIdxLength);

		// Renumbers the remaining indices. For example, with 36 indices per segment, index 36
		// becomes 0, and the new segment then starts at tris.Count.
		for (int i = 0; i < tris.Count; ++i) {
			tris[i] -= spawnIntervalIdxLength;
		}

		// Array.Copy handles the overlapping source and target, so slots 1..n-1 move to 0..n-2 and
		// the last slot is then overwritten.
		Array.Copy(tunnelSegments, 1, tunnelSegments, 0, numTunnelSegments - 1);
		
		tunnelSegments[numTunnelSegments - 1] = new PulseSegment(nextSpawnDistance, spawnInterval, tris.Count, numFaces, tTmp, this);

		verts.AddRange (tunnelSegments [numTunnelSegments - 1].verts);

		int triStart = tris.Count;
		for (int j = 0; j < 12 * tunnelSegments[numTunnelSegments - 1].numFaces; ++j) {
			tris.Add (j + triStart);
		}

		nextSpawnDistance += spawnInterval;
	}
}

/// <summary>
/// One length of the pulse, holding flat arrays of 12 vertices per face (four triangles), ready to
/// be appended to the mesh.
/// </summary>
[System.Serializable]
public class PulseSegment
{
	public float distance;
	public int numFaces;

	public Vector3[] verts;
	public int[] tris;
	public Vector2[] uvs;
	public Color32[] vertexColors;

	private Color32 white = Color.white;
	private Color32 black = Color.black;

	/// <summary>
	/// Samples angle, radius, position and rotation at distance and at distance + length. Each face
	/// joins two points on the start ring (v1, v2) to the matching points on the end ring (v3, v4).
	/// triCount is the index of this segment's first vertex in the combined mesh.
	/// </summary>
	public PulseSegment(float newDistance, float length, int triCount, int newNumFaces, Transform tTmp, Pulse pulse)
	{
		distance = newDistance;
		numFaces = newNumFaces;

		Vector3 v1, v2, v3, v4;
		float beginAngle = ShapeController.inst.GetShapeAngleAtDist(distance);
		float endAngle = ShapeController.inst.GetShapeAngleAtDist(distance+length);

		float beginRadius = ShapeController.inst.GetPipeRadiusAtDist(distance);
		float endRadius = ShapeController.inst.GetPipeRadiusAtDist(distance+length);
		
		float angles1 = 0;
		float angles2 = 0;
		float angles3 = 0;
		float angles4 = 0;
		
		Vector3 pos1 = PathController.inst.GetPositionAtDist(distance);
		Quaternion rot1 = PathController.inst.GetRotationAtDist(distance);
		
		Vector3 pos2 = PathController.inst.GetPositionAtDist(distance + length);
		Quaternion rot2 = PathController.inst.GetRotationAtDist (distance + length);

		// For example, with UVTiling 96 and UVIndex 100 the face spans u = 4/96 to 5/96. Every
		// face in the segment shares this strip.
		float horizontalUVTiling = (pulse.UVIndex % pulse.UVTiling) / pulse.UVTiling;
		float horizontalUVTilingP1 = ((pulse.UVIndex % pulse.UVTiling)+1) / pulse.UVTiling;

		Vector2 vertexUV1 = new Vector2 (horizontalUVTiling, 0);
		Vector2 vertexUV2 = new Vector2 (horizontalUVTilingP1, 0);
		Vector2 vertexUV3 = new Vector2 (horizontalUVTiling, 1);
		Vector2 vertexUV4 = new Vector2 (horizontalUVTilingP1, 1);

		pulse.UVIndex++;

		// Each face adds 12 unshared vertices, so all four arrays are sized numFaces * 12.
		verts = new Vector3[numFaces * 12];
		tris = new int[numFaces * 12];
		uvs = new Vector2[numFaces * 12];
		vertexColors = new Color32[numFaces * 12];
		
		for (int i = 0; i < numFaces; ++i)
		{
			// The face's side edges sit at angle steps i and the index returned for i + 1, scaled
			// by the angle at each end so that the ends can differ when the shape changes.
			angles1 = beginAngle * i;
			angles2 = beginAngle * (ShapeController.inst.GetRepeatingShapeIndexAtDist(distance, i + 1));
			angles3 = endAngle * i;
			angles4 = endAngle * (ShapeController.inst.GetRepeatingShapeIndexAtDist(distance, i + 1));
			
			// The offset below is (sin, cos) of the angle, so 0 degrees points along local +y.
			// Subtracting 180 plus half a step centres face 0 on local -y when the second index is
			// i + 1. For example, with a 120 degree step face 0 spans -240 to -120 degrees.
			angles1 -= (180 + beginAngle * .5f);
			angles2 -= (180 + beginAngle * .5f);
			angles3 -= (180 + endAngle * .5f);
			angles4 -= (180 + endAngle * .5f);
			
			// Translate works in the transform's own space, so the radius offset is applied in the
			// path frame given by the rotation.
			tTmp.position = pos1;
			tTmp.rotation = rot1;
			tTmp.Translate(new Vector3(beginRadius * Mathf.Sin(Mathf.Deg2Rad * angles1), beginRadius * Mathf.Cos(Mathf.Deg2Rad * angles1), 0));
			v1 = tTmp.position;

			tTmp.position = pos1;
			tTmp.rotation = rot1;
			tTmp.Translate(new Vector3(beginRadius * Mathf.Sin(Mathf.Deg2Rad * angles2), beginRadius * Mathf.Cos(Mathf.Deg2Rad * angles2), 0));
			v2 = tTmp.position;

			tTmp.position = pos2;
			tTmp.rotation = rot2;
			tTmp.Translate(new Vector3(endRadius * Mathf.Sin(Mathf.Deg2Rad * angles3), endRadius * Mathf.Cos(Mathf.Deg2Rad * angles3), 0));
			v3 = tTmp.position;

			tTmp.position = pos2;
			tTmp.rotation = rot2;
			tTmp.Translate(new Vector3(endRadius * Mathf.Sin(Mathf.Deg2Rad * angles4), endRadius * Mathf.Cos(Mathf.Deg2Rad * angles4), 0));
			v4 = tTmp.position;

			int j;

			// The last two triangles repeat the first two in reverse winding, so the face shows
			// from both sides.
			List<Vector3> newVerts = new List<Vector3>();
			newVerts.Add(v1); newVerts.Add(v3); newVerts.Add(v4); // I love triangles
			newVerts.Add(v1); newVerts.Add(v2); newVerts.Add(v4);
			newVerts.Add(v4); newVerts.Add(v3); newVerts.Add(v1);
			newVerts.Add(v4); newVerts.Add(v2); newVerts.Add(v1);
			Array.Copy(newVerts.ToArray(), 0, verts, i * 12, 12);

			// Sequential indices that point at this face's own 12 vertices, offset by triCount
			// into the combined mesh.
			for (j = i * 12; j < (i + 1) * 12; j++){
				tris[j] = j + triCount;
			}

			// Vertex Coloring

			List<Color32> newVertexColors = new List<Color32>();
			// Grey levels follow each vertex's u coordinate, so the colour gradient matches the UV
			// strip.
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTiling));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTilingP1));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTilingP1));

			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTiling));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTiling));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTilingP1));

			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTilingP1));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTilingP1));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTiling));

			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTilingP1));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTiling));
			newVertexColors.Add(Color32.Lerp (black, white, horizontalUVTiling));

			Array.Copy(newVertexColors.ToArray(), 0, vertexColors, i * 12, 12);

			// UVS
			List<Vector2> newUVS = new List<Vector2>();
			newUVS.Add(vertexUV1); newUVS.Add(vertexUV2); newUVS.Add(vertexUV4);
			newUVS.Add(vertexUV1); newUVS.Add(vertexUV3); newUVS.Add(vertexUV4);
			newUVS.Add(vertexUV4); newUVS.Add(vertexUV2); newUVS.Add(vertexUV1);
			newUVS.Add(vertexUV4); newUVS.Add(vertexUV3); newUVS.Add(vertexUV1);
			Array.Copy(newUVS.ToArray(), 0, uvs, i * 12, 12);


		}
	}

	/// <summary>
	/// True when the segment starts at or beyond validDistance.
	/// </summary>
	public bool CheckValid(float validDistance){
		if (distance < validDistance) return false;
		return true;
	}
}
