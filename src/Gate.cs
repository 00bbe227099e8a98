/*
 * Builds one ring-shaped obstacle on a pipe path: the gate has one tooth slot per shape edge at
 * its path distance, and each filled slot becomes a solid wedge in a procedural mesh that also
 * serves as the collider. A CreateGate overload places the gate through PathController, fills
 * slots from a given array, from indices, or by a difficulty-weighted draw biased away from the
 * previous gate's teeth, then calls CreateGateMesh. SetPreviousGate must come before CreateGate
 * for that bias to apply. UpdateGate then recolours the gate from its distance ahead of the
 * player.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshCollider))]
[RequireComponent(typeof(MeshFilter))]
public class Gate : MonoBehaviour {

	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public Renderer myRenderer;
	[HideInInspector]
	public AudioSource myAudioSource;
	[HideInInspector]
	public bool currentGate;
	[HideInInspector]
	public float distance;
	[HideInInspector]
	public float distanceFromPlayer;

	/// <summary>
	/// Thickness of each tooth along local z, the offset between its front and back faces.
	/// </summary>
	public float gateDepth = 0.8f;

	/// <summary>
	/// Fraction of the pipe radius each tooth reaches inward; 0.5 makes teeth span from the wall to
	/// half the radius.
	/// </summary>
	public float height = 0.5f;
	private float difficulty;
	/// <summary>
	/// Filled slot indices in the order they were chosen; CreateGateMesh builds one wedge per
	/// entry.
	/// </summary>
	public List< int > validGateTeethIndexes;
	private Gate previousGate;
	/// <summary>
	/// One flag per slot, true where a tooth is filled; its length sets the angular width of each
	/// tooth.
	/// </summary>
	private bool[] gateTeeth;
	/// <summary>
	/// The previous gate's flags resized to this gate's slot count by GetPreviousGateTeeth.
	/// </summary>
	private bool[] previousGateTeeth;
	/// <summary>
	/// Pick weight per slot: 1 - difficulty where the previous gate had a tooth, otherwise 1.
	/// </summary>
	private float[] teethChances;
	private float teethArcLength;
	public Color defaultColor = Color.red;
	public Gradient colorOverDistance;
	public float colorStaticDistance = 60f;
	public float colorFadeDistance = 40f;
	public bool reachedStaticColorDistance;
	private MeshFilter meshFilter;
	private Mesh mesh;
	private MeshCollider meshCollider;
	public int numFilledTeeth;

	public AudioClip[] gateSounds;

	private float angleA;
	private float angleB;
	private float bottomRadius;
	private float topRadius;

	public virtual void Reset () {
		this.defaultColor = Color.white;
	}

	/// <summary>
	/// Caches components once; SetDistance, ResetColor, GetColor, SetVolume and CreateGateMesh all
	/// use these references, so they must run after Awake.
	/// </summary>
	public virtual void Awake () {
		this.myTransform = base.transform;
		this.myRenderer = base.renderer;
		this.myAudioSource = base.gameObject.GetComponent< AudioSource >();
		this.meshFilter = base.GetComponent< MeshFilter >();
		this.meshCollider = base.GetComponent< MeshCollider >();
	}

	/// <summary>
	/// The stored distance also selects the edge count and pipe radius that later steps read from
	/// ShapeController, so this must run before teeth or the mesh are built.
	/// </summary>
	public virtual void SetDistance (float newDistance) {
		this.distance = newDistance;
		this.myTransform.position = PathController.inst.GetPositionAtDist(this.distance);
		this.myTransform.rotation = PathController.inst.GetRotationAtDist(this.distance);
	}

	public virtual void PassGate () {
		this.currentGate = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// gateTeeth is allocated before GetPreviousGateTeeth because that method compares its length
	/// against it. The first gate ever spawned gets only slot 0, which CreateGateMesh centres at
	/// local -y.
	/// </summary>
	public virtual void CreateGate (float newDistance, float newDifficulty) {
		this.SetRandomSound();
		this.ResetColor();
		this.SetDistance(newDistance);
		this.gateTeeth = new bool[ (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) ];
		this.GetPreviousGateTeeth();
		if (GateController.inst.totalSpawnedGates == 0) {
			this.gateTeeth[ 0 ] = true;
			this.validGateTeethIndexes.Add(0);
		} else {
			this.SetGateTeethByDifficulty(newDifficulty);
		}
		this.CreateGateMesh();
	}

	/// <summary>
	/// Sets the volume to zero through SetVolume.
	/// </summary>
	public virtual void SetRandomSound () {
		this.SetVolume(0f);
	}

	/// <summary>
	/// Same weighted draw as SetGateTeethByDifficulty, but reads the difficulty already stored in
	/// the field; gateTeeth and previousGateTeeth must already be allocated for the current
	/// distance, since both are indexed by slot.
	/// </summary>
	public virtual void CreateGateProperties () {
		this.teethChances = new float[ (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) ];
		for (int i = 0; i < this.gateTeeth.Length; i++) {
			this.teethChances[i] = this.previousGateTeeth[i] ? 1f - this.difficulty : 1f;
		}
		this.validGateTeethIndexes = new List< int >();
		this.numFilledTeeth = (int) Mathf.Floor(ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) * this.difficulty);
		if (this.numFilledTeeth == (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false)) {
			this.numFilledTeeth = (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) - 1;
		}
		float sum = 0f;
		float sumOfChances = 0f;
		float r = 0f;
		for (int i = 0; i < this.numFilledTeeth; i++) {
			sumOfChances = 0f;
			sum = 0f;
			List< int > validIndexes = new List< int >();
			for (int j = 0; j < this.gateTeeth.Length; j++) {
				if (!this.gateTeeth[j]) {
					validIndexes.Add(j);
				}
			}
			for (int j = 0; j < validIndexes.Count; j++) {
				sumOfChances += this.teethChances[ validIndexes[j] ];
			}
			if (sumOfChances > 0f) {
				r = Random.Range(0f, sumOfChances);
				for (int j = 0; j < validIndexes.Count; j++) {
					sum += this.teethChances[ validIndexes[j] ];
					if (sum > r) {
						this.gateTeeth[ validIndexes[j] ] = true;
						this.validGateTeethIndexes.Add(validIndexes[j]);
						break;
					}
				}
			} else {
				int j = Random.Range(0, validIndexes.Count);
				this.gateTeeth[ validIndexes[j] ] = true;
				this.validGateTeethIndexes.Add(validIndexes[j]);
			}
		}
	}

	/// <summary>
	/// Adopts the given array by reference and rebuilds validGateTeethIndexes from its true
	/// entries, e.g. [false, true, false, true] gives [1, 3].
	/// </summary>
	public virtual void SetGateProperties (bool[] newGateTeeth) {
		this.validGateTeethIndexes = new List< int >();
		this.gateTeeth = newGateTeeth;
		for (int i = 0; i < this.gateTeeth.Length; i++) {
			if (this.gateTeeth[ i ]) {
				this.validGateTeethIndexes.Add(i);
			}
		}
	}

	/// <summary>
	/// The caller's array becomes gateTeeth without copying, so later edits by the caller change
	/// this gate, and its length sets the tooth arc in CreateGateMesh.
	/// </summary>
	public virtual void CreateGate (float newDistance, bool[] newGateTeeth) {
		this.ResetColor();
		this.SetDistance(newDistance);
		this.gateTeeth = newGateTeeth;
		this.GetPreviousGateTeeth();
		this.SetGateTeeth(this.gateTeeth);
		this.CreateGateMesh();
	}

	/// <summary>
	/// Slots are sized by the shape's edge count at the new distance, so SetDistance must run
	/// before the conversion, as it does here.
	/// </summary>
	public virtual void CreateGate (float newDistance, int[] newGateTeethIndexes) {
		this.ResetColor();
		this.SetDistance(newDistance);
		this.gateTeeth = this.GetGateTeethFromTeethIndex(newGateTeethIndexes);
		this.GetPreviousGateTeeth();
		this.SetGateTeeth(this.gateTeeth);
		this.CreateGateMesh();
	}

	/// <summary>
	/// Rebuilds gateTeeth at the current slot count and returns that same array. Indices at or
	/// above the slot count are skipped, and duplicates set the same slot twice; e.g. 5 slots with
	/// [0, 2, 7] give [true, false, true, false, false].
	/// </summary>
	public virtual bool[] GetGateTeethFromTeethIndex (int[] newGateTeethIndexes) {
		this.gateTeeth = new bool[ (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) ];
		// Step through the array of teeth indexes.
		for (int i = 0; i < newGateTeethIndexes.Length; i++) {
			// If the index is valid...
			if (newGateTeethIndexes[i] < this.gateTeeth.Length) {
				// Let it be true.
				this.gateTeeth[ newGateTeethIndexes[i] ] = true;
			}
		}
		return this.gateTeeth;
	}

	/// <summary>
	/// Only stores the reference; it is read when the next CreateGate calls GetPreviousGateTeeth.
	/// </summary>
	public virtual void SetPreviousGate (Gate newPreviousGate) {
		this.previousGate = newPreviousGate;
	}

	/// <summary>
	/// Distance is recomputed first because GetColor reads distanceFromPlayer.
	/// </summary>
	public virtual void UpdateGate () {
		this.GetDistanceFromPlayer();
		this.GetColor();
	}

	public void GetDistanceFromPlayer () {
		// Positive while the gate is further along the path than the player, e.g. 100 - 70 = 30;
		// zero or negative once the player reaches or passes it.
		this.distanceFromPlayer = this.distance - Player.inst.distance;
	}

	public virtual void ResetColor () {
		// Only the first material is cleared, which keeps it invisible until GetColor writes a
		// gradient colour.
		this.myRenderer.material.SetColor("_Color", Color.clear);
		this.reachedStaticColorDistance = false;
	}

	public virtual void GetColor () {
		// The gradient time is distanceFromPlayer / colorFadeDistance, e.g. 20 / 40 = 0.5 reads
		// the midpoint. Both materials get the same colour, so the renderer needs at least two.
		this.myRenderer.materials[0].SetColor("_Color", this.colorOverDistance.Evaluate( this.distanceFromPlayer / this.colorFadeDistance ));
		this.myRenderer.materials[1].SetColor("_Color", this.colorOverDistance.Evaluate( this.distanceFromPlayer / this.colorFadeDistance ));
	}

	public virtual void SetColorFadeProperties (float gateColorStaticDistance, float gateColorFadeDistance) {
		this.colorStaticDistance = gateColorStaticDistance;
		this.colorFadeDistance = gateColorFadeDistance;
	}

	/// <summary>
	/// With equal lengths the previous gate's array is shared by reference. Otherwise the
	/// overlapping prefix is copied, e.g. 6 previous slots into 4 keeps the first 4, while 4 into 6
	/// leaves slots 4 and 5 false.
	/// </summary>
	public virtual void GetPreviousGateTeeth () {
		if (this.previousGate != null) {
			// If the previous gate has the same number of teeth as this gate, use its teeth...
			if (this.previousGate.gateTeeth.Length == this.gateTeeth.Length) {
				this.previousGateTeeth = this.previousGate.gateTeeth;
			}
			// Otherwise, fill as many teeth as you can with the previous gate's teeth.
			else {
				this.previousGateTeeth = new bool[ (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) ];
				System.Array.Copy(previousGate.gateTeeth, 0, this.previousGateTeeth, 0, Mathf.Min(previousGate.gateTeeth.Length, this.previousGateTeeth.Length));
			}
		}
		// If this is the first gate, then there are no previous teeth to be seen.
		else {
			this.previousGateTeeth = new bool[ (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) ];
		}
	}

	/// <summary>
	/// Weighted draw without replacement. Example: 4 slots, difficulty 0.5 and previous [true,
	/// false, false, false] give weights [0.5, 1, 1, 1] and floor(4 × 0.5) = 2 picks. First pick:
	/// the total is 3.5, and r = 1.2 is passed at running sum 1.5, choosing slot 1. The second pick
	/// draws from slots 0, 2 and 3 with a total of 2.5.
	/// </summary>
	public virtual void SetGateTeethByDifficulty (float newDifficulty) {
		// Set the difficulty.
		this.difficulty = newDifficulty;
		// Create array of teeth to be chosen from.
		this.teethChances = new float[ (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) ];
		// Base the chances on similarity to last gate's teeth.
		for (int i = 0; i < this.gateTeeth.Length; i++) {
			// At difficulty 1, slots filled on the previous gate get weight 0 and can only be
			// chosen through the uniform fallback.
			this.teethChances[i] = this.previousGateTeeth[i] ? 1f - this.difficulty : 1f;
		}
		// Create the list of valid teeth.
		this.validGateTeethIndexes = new List< int >();
		// This is how many teeth can potentially be chosen.
		this.numFilledTeeth = (int) Mathf.Floor(ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) * this.difficulty);
		// Make sure it's not every tooth available on the gate.
		if (this.numFilledTeeth == (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false)) {
			// E.g. difficulty 1 with 4 slots turns 4 picks into 3.
			this.numFilledTeeth = (int) ShapeController.inst.GetShapeEdgesAtDist(this.distance, false) - 1;
		}
		float sum = 0f;
		float sumOfChances = 0f;
		float r = 0f;
		// Set the desired number of teeth to have been chosen.
		for (int i = 0; i < this.numFilledTeeth; i++) {
			sumOfChances = 0f;
			sum = 0f;
			List< int > validIndexes = new List< int >();
			// Create a list of all the unfilled indexes.
			for (int j = 0; j < this.gateTeeth.Length; j++) {
				if (!this.gateTeeth[j]) {
					validIndexes.Add(j);
				}
			}
			// Get the sum of all the indexes' chances.
			for (int j = 0; j < validIndexes.Count; j++) {
				sumOfChances += this.teethChances[ validIndexes[j] ];
			}
			// If it's not 0...
			if (sumOfChances > 0f) {
				// Create random threshold to surpass by valid numbers.
				r = Random.Range(0f, sumOfChances);
				// This check won't always succeed due to inaccuracies in float comparisons, but we will only take the first
				// one that succeeds. Since only 1 will be taken, it mitigates the issue. 
				for (int j = 0; j < validIndexes.Count; j++) {
					// Step through indexes until the sum of chances has exceeded r.
					sum += this.teethChances[ validIndexes[j] ];
					if (sum > r) {
						// Choose the first teeth.
						this.gateTeeth[ validIndexes[j] ] = true;
						this.validGateTeethIndexes.Add(validIndexes[j]);
						break;
					}
				}
			}
			// Otherwise, the chance was basically 0.
			else {
				// Generate randomly.
				int j = Random.Range(0, validIndexes.Count);
				// Choose the other teeth.
				this.gateTeeth[ validIndexes[j] ] = true;
				this.validGateTeethIndexes.Add(validIndexes[j]);
			}
		}
	}

	// Determine which indexes are valid.
	public virtual void SetGateTeeth (bool[] newGateTeeth) {
		this.validGateTeethIndexes = new List< int >();
		this.gateTeeth = newGateTeeth;
		for (int i = 0; i < this.gateTeeth.Length; i++) {
			if (this.gateTeeth[ i ]) {
				this.validGateTeethIndexes.Add(i);
			}
		}
	}

	public virtual void CreateGateMesh () {
		// A fresh mesh per call, and the last call's is destroyed. sharedMesh then returns that
		// same instance for editing.
		Destroy(this.mesh);
		this.meshFilter.mesh = new Mesh();
		this.mesh = this.meshFilter.sharedMesh;
		List< Vector3 > verts = new List< Vector3 >();
		List< int > tris = new List< int >();
		List< Vector2 > UVs = new List< Vector2 >();
		Vector3 topCurrentRingPoint = Vector3.zero;
		Vector3 topNextRingPoint = Vector3.zero;
		Vector3 topCurrentEdgePoint = Vector3.zero;
		Vector3 topNextEdgePoint = Vector3.zero;
		Vector3 bottomCurrentRingPoint = Vector3.zero;
		Vector3 bottomNextRingPoint = Vector3.zero;
		Vector3 bottomCurrentEdgePoint = Vector3.zero;
		Vector3 bottomNextEdgePoint = Vector3.zero;
		Vector2 edgeUVLowerLeft   = new Vector2(0f, 0f);
		Vector2 edgeUVLowerRight  = new Vector2(1f, 0f);
		Vector2 edgeUVUpperLeft   = new Vector2(0f, 1f);
		Vector2 edgeUVUpperRight  = new Vector2(1f, 1f);
		// Clear the mesh.
		this.mesh.Clear();
		// Each slot spans 360 / slot count degrees, e.g. 6 slots give 60°.
		this.teethArcLength = 360f / this.gateTeeth.Length;
		for (int i = 0; i < this.validGateTeethIndexes.Count; i++) {
			// Create all the angle points of each tooth.
			this.angleA = this.teethArcLength * this.validGateTeethIndexes[i];
			this.angleB = this.teethArcLength * this.validGateTeethIndexes[i] + this.teethArcLength;
			// Rotate the vertices of the path so the bottom side is the bottom.
			this.angleA += 180f - ( this.teethArcLength * .5f );
			// After this shift, slot i spans 180 + arc × (i - 0.5) to 180 + arc × (i + 0.5). With
			// 6 slots, slot 0 runs from 150° to 210°, centred where x = r·sin and y = r·cos point
			// to local -y.
			this.angleB += 180f - ( this.teethArcLength * .5f );
			// Get the radius of this gate.
			this.bottomRadius = ShapeController.inst.GetPipeRadiusAtDist(this.distance);
			// topRadius = R × (1 - height), e.g. R 4 and height 0.5 give 2, so teeth reach from
			// the pipe wall halfway to the axis.
			this.topRadius = this.bottomRadius - ShapeController.inst.GetPipeRadiusAtDist(this.distance) * this.height;
			// Determine the outline points of the shape, rotated around the axis of the pipe.
			bottomCurrentEdgePoint = new Vector3(this.bottomRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleA), this.bottomRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleA), 0f);
			topCurrentEdgePoint = new Vector3(this.topRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleA), this.topRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleA), 0f);
			bottomNextEdgePoint = new Vector3(this.bottomRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleB), this.bottomRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleB), 0f);
			topNextEdgePoint = new Vector3(this.topRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleB), this.topRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleB), 0f);
			// As above, but with the depth applied.
			topCurrentRingPoint = new Vector3(this.bottomRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleA), this.bottomRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleA), this.gateDepth);
			// The names do not match the radii at depth: topCurrent/NextRingPoint lie at
			// bottomRadius and bottomCurrent/NextRingPoint at topRadius. Every quad below is built
			// from these actual positions.
			bottomCurrentRingPoint = new Vector3(this.topRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleA), this.topRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleA), this.gateDepth);
			topNextRingPoint = new Vector3(this.bottomRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleB), this.bottomRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleB), this.gateDepth);
			bottomNextRingPoint = new Vector3(this.topRadius * Mathf.Sin(Mathf.Deg2Rad * this.angleB), this.topRadius * Mathf.Cos(Mathf.Deg2Rad * this.angleB), this.gateDepth);
			// Each tooth is six quads of four new vertices with triangles (0,1,2) and (2,3,0),
			// giving 24 vertices and 36 indices per tooth. offset keeps each quad's indices
			// pointing at its own vertices. Faces share no vertices, so RecalculateNormals gives
			// each face its own normals.
			int offset = verts.Count;
			verts.Add(bottomCurrentRingPoint);
			verts.Add(topCurrentEdgePoint);
			verts.Add(topNextEdgePoint);
			verts.Add(bottomNextRingPoint);
			tris.Add(offset);
			tris.Add(offset + 1);
			tris.Add(offset + 2);
			tris.Add(offset + 2);
			tris.Add(offset + 3);
			tris.Add(offset);
			offset = verts.Count;
			verts.Add(bottomCurrentEdgePoint);
			verts.Add(bottomNextEdgePoint);
			verts.Add(topNextEdgePoint);
			verts.Add(topCurrentEdgePoint);
			tris.Add(offset);
			tris.Add(offset + 1);
			tris.Add(offset + 2);
			tris.Add(offset + 2);
			tris.Add(offset + 3);
			tris.Add(offset);
			offset = verts.Count;
			verts.Add(topNextRingPoint);
			verts.Add(bottomNextRingPoint);
			verts.Add(topNextEdgePoint);
			verts.Add(bottomNextEdgePoint);
			tris.Add(offset);
			tris.Add(offset + 1);
			tris.Add(offset + 2);
			tris.Add(offset + 2);
			tris.Add(offset + 3);
			tris.Add(offset);
			offset = verts.Count;
			verts.Add(topCurrentRingPoint);
			verts.Add(bottomCurrentRingPoint);
			verts.Add(bottomNextRingPoint);
			verts.Add(topNextRingPoint);
			tris.Add(offset);
			tris.Add(offset + 1);
			tris.Add(offset + 2);
			tris.Add(offset + 2);
			tris.Add(offset + 3);
			tris.Add(offset);
			offset = verts.Count;
			verts.Add(bottomCurrentEdgePoint);
			verts.Add(topCurrentEdgePoint);
			verts.Add(bottomCurrentRingPoint);
			verts.Add(topCurrentRingPoint);
			tris.Add(offset);
			tris.Add(offset + 1);
			tris.Add(offset + 2);
			tris.Add(offset + 2);
			tris.Add(offset + 3);
			tris.Add(offset);
			offset = verts.Count;
			verts.Add(topCurrentRingPoint);
			verts.Add(topNextRingPoint);
			verts.Add(bottomNextEdgePoint);
			verts.Add(bottomCurrentEdgePoint);
			tris.Add(offset);
			tris.Add(offset + 1);
			tris.Add(offset + 2);
			tris.Add(offset + 2);
			tris.Add(offset + 3);
			tris.Add(offset);
			// One UV corner per vertex, in the same order as the six quads above. mesh.uv must
			// match the vertex count, so any change to the quads needs the same change here.
			UVs.AddRange(new List< Vector2 >(new Vector2[] {
				edgeUVLowerLeft,
				edgeUVLowerRight,
				edgeUVUpperRight,
				edgeUVUpperLeft,
				edgeUVLowerLeft,
				edgeUVLowerRight,
				edgeUVUpperRight,
				edgeUVUpperLeft,
				edgeUVLowerLeft,
				edgeUVLowerRight,
				edgeUVUpperRight,
				edgeUVUpperLeft,
				edgeUVLowerLeft,
				edgeUVLowerRight,
				edgeUVUpperRight,
				edgeUVUpperLeft,
				edgeUVLowerLeft,
				edgeUVLowerRight,
				edgeUVUpperRight,
				edgeUVUpperLeft,
				edgeUVLowerLeft,
				edgeUVLowerRight,
				edgeUVUpperRight,
				edgeUVUpperLeft
			}));
		}
		// Vertices are assigned before SetTriangles so that every index refers to an existing
		// vertex. With no filled slots the lists stay empty and the gate has no visible or
		// colliding geometry.
		this.mesh.vertices = verts.ToArray();
		this.mesh.SetTriangles(tris.ToArray(), 0);
		this.mesh.uv = UVs.ToArray();
		this.mesh.RecalculateNormals();
		this.mesh.RecalculateBounds();
		this.mesh.Optimize();
		// Assigning the finished mesh makes the collider match the new teeth.
		this.meshCollider.sharedMesh = this.mesh;
	}

	public virtual void SetVolume (float _volume) {
		// Unity's object-to-bool check is false when Awake found no AudioSource or the component
		// has been destroyed.
		if (!this.myAudioSource) {
			return;
		}
		this.myAudioSource.volume = _volume;
	}
}
