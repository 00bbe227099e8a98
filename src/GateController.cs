using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Spawns gates along the path at rising difficulty and recycles passed gates through an inactive
/// pool. It tracks the current gate, meaning the nearest one still ahead.
/// </summary>
public class GateController : MonoBehaviour
{
		//SINGLETON
		public static GateController inst;
		
		//CACHED
		private Transform myTransform;
		
		//PREFAB
		public EnemyGate enemyGatePrefab;
		public BoostGate boostGatePrefab;
		
		//SETTINGS
		public GateSpawnMode gateSpawnMode;
		public float boostSpeed = 14f;
		private float nextGateSpawnDistance;
		public float startGateSpawnDistance = 46;
		public DistanceVaryingValue	minGateSpawnInterval;
		public DistanceVaryingValue	maxGateSpawnInterval;
		public DistanceVaryingValue	minGateDifficulty;
		public DistanceVaryingValue	maxGateDifficulty;
		
		[HideInInspector]
		public int totalSpawnedGates;
		[HideInInspector]
		public int shapeSpawnedGates;
		public int gatesPassed;
		
		//CURRENT GATE
		[HideInInspector]
		public Gate currentGate;
		
		//GATE COLOR
		public float gateColorStaticDistance = 60f;
		public float gateColorFadeDistance = 40f;
				
		//GATES
		private List<Gate> activeGates = new List<Gate>();
		private List<Gate> inactiveGates = new List<Gate>();
		
		//DIFFICULTY CURVE
		public AnimationCurve difficultyCurve;
		public float difficultyCurveMagnitude = 0.225f;
		
		//SPAWNED GATE
		private Gate newGate;
		
		//EVENTS
		public delegate void OnSpawnGateEvent ();
		public delegate void OnPassGateEvent ();
		public delegate void OnCurrentGateChangeEvent (Gate gate);
		
		public event OnSpawnGateEvent OnSpawnGate;
		public event OnPassGateEvent OnPassGate;
		public event OnCurrentGateChangeEvent OnCurrentGateChange;
		
		//AWAKE
		private void Awake ()
		{
				inst = this;
				myTransform = transform;
		}
		
		//CHANGE GATE MODE
		public void SetGateMode (GateSpawnMode newGateSpawnMode)
		{
				gateSpawnMode = newGateSpawnMode;
		}
		
		//START SPAWNER
		public void StartGateController ()
		{
				nextGateSpawnDistance = startGateSpawnDistance;
		}
		
		//UPDATE GATE CONTROLLER
		public void UpdateGateController ()
		{
				if (GameController.inst.gameState == GameStates.Playing) {
						//UPDATE GATE SPAWNER
						if (gateSpawnMode != GateSpawnMode.None) {
								// This is a loop rather than an if. A large jump in distance
								// spawns every gate that is now due in one frame, instead of
								// falling behind.
								while (PathController.inst.distance > nextGateSpawnDistance) {
										// No gate is placed while the tunnel is changing shape.
										// The next spawn point moves past the next static shape
										// plus a random interval.
										if (ShapeController.inst.IsChangingShapeAtDist (PathController.inst.distance)) {	
												nextGateSpawnDistance = ShapeController.inst.GetNextStaticShapeDistFromDist (PathController.inst.distance) + UnityEngine.Random.Range (minGateSpawnInterval.GetValueAtDistance(Player.inst.gameDistance), maxGateSpawnInterval.GetValueAtDistance(Player.inst.gameDistance));
										} else {
												float difficulty = UnityEngine.Random.Range (minGateDifficulty.GetValueAtDistance(Player.inst.gameDistance), maxGateDifficulty.GetValueAtDistance(Player.inst.gameDistance));
												
												//CACLULATE DIFFICULTY VARIANCE FROM CURVE
												difficulty += difficulty * ((difficultyCurve.Evaluate (ShapeController.inst.gatesInShape * (1f / ShapeController.inst.gatesPerShape)) - 0.5f) * 2f * difficultyCurveMagnitude);
												
												//CALULATED MODIFIED DIFFICULTY
												difficulty = Mathf.Clamp (difficulty, 0f, 1f);
												
												//SPAWN GATE
												if (gateSpawnMode == GateSpawnMode.Enemies) {
														SpawnGate (nextGateSpawnDistance, enemyGatePrefab, difficulty);
												} else if (gateSpawnMode == GateSpawnMode.Boosts) {
														SpawnGate (nextGateSpawnDistance, boostGatePrefab, difficulty);
												} else if (gateSpawnMode == GateSpawnMode.EnemiesAndBoosts) {
														//CHANGE
														if (UnityEngine.Random.Range(0f, 1f) < 0.7f) {
																SpawnGate (nextGateSpawnDistance, enemyGatePrefab, difficulty);
														} else {
																SpawnGate (nextGateSpawnDistance, boostGatePrefab, difficulty);
														}
												}
												
												// The interval range is read at the player's game
												// distance, so spacing follows the distance-varying
												// settings.
												nextGateSpawnDistance += UnityEngine.Random.Range (minGateSpawnInterval.GetValueAtDistance(Player.inst.gameDistance), maxGateSpawnInterval.GetValueAtDistance(Player.inst.gameDistance));
										}
								}
						}
						
						//UPDATE GATES
						for (int i = 0; i < activeGates.Count; i++) {
				
								//UPDATE GATE
								activeGates [i].UpdateGate ();
				
								//IF GATE PASSES BELOW PLAYER DESTROY IT
								if (activeGates [i].distanceFromPlayer < -1f) {
										PassActiveGate (i);
										// PassActiveGate removed index i, so the next gate has
										// shifted down. Stepping back keeps it from being skipped.
										i--;
								}
						}
				}	
		}
		
		//CHANGE GAME MODE
		public void ChangeGameMode ()
		{
								
		}

		//START GAME
		public void StartGame ()
		{
				ResetGateSpawnCounters ();
				// The first gate comes startGateSpawnDistance ahead of where the player is now.
				// For example, 100 + 46 = 146.
				nextGateSpawnDistance = Player.inst.distance + startGateSpawnDistance;
		}
		
		//END GAME
		public void EndGame ()
		{
				DestroyAllGates ();
		}

		//PASS ACTIVE GATE
		public void PassActiveGate (int index)
		{	
				//PASS GATE
				activeGates [index].PassGate ();
				
				//ADD TO INACTIVE LIST
				inactiveGates.Add (activeGates [index]);
				// The passed gate goes back to the pool for reuse instead of being destroyed.
				// SetNextActiveGate then promotes the new head of the list.
				activeGates.RemoveAt (index);
				
				//SET CURRENT GATE
				SetNextActiveGate ();
				
				//PASS GATE
				PassGate ();
		}

		//PASS GATE
		public void PassGate ()
		{
				gatesPassed ++;
				
				//CALL PASS GATE EVENT
				if (OnPassGate != null) {
						OnPassGate ();
				}
		}

		//SET NEXT ACTIVE GATE
		public void SetNextActiveGate ()
		{
				// With no gates left ahead, currentGate keeps pointing at the gate just passed.
				if (activeGates.Count > 0) {
						SetCurrentGate (activeGates [0]);
				}
		}

		//SET CURRENT GATE
		public void SetCurrentGate (Gate _currentGate)
		{
				currentGate = _currentGate;
				// The flag is set on the gate before listeners hear about the change.
				currentGate.currentGate = true;
				if (OnCurrentGateChange != null) {
						OnCurrentGateChange (currentGate);
				}
		}
		
		//RESET SPAWN COUNTERS
		public void ResetGateSpawnCounters ()
		{
				totalSpawnedGates = 0;
				shapeSpawnedGates = 0;
				gatesPassed = 0;
		}
		
		//SPAWN GATE
		public Gate SpawnGate (float spawnDistance, Gate gatePrefab, float difficulty)
		{	
				//IF FIRST GATE SPAWN EASY GATE (FULL DIFFICULTY)
				if (totalSpawnedGates == 0) {
						// The first gate of a run always gets difficulty 1, whatever was computed.
						difficulty = 1f;
				}
				
				//SPAWN FROM INACTIVE SHAPES (IF AVAILABLE)
				// Pooled gates of the prefab's type are reused first, so a recycled enemy gate
				// never comes back where a boost prefab was asked for.
				newGate = inactiveGates.Find (gate => gate.GetType () == gatePrefab.GetType ());
				if (newGate != null) {
						//ACTIVATE GAMEOBJECT
						newGate.gameObject.SetActive (true);

						//REMOVE FROM INACTIVE LIST
						inactiveGates.Remove (newGate);
				} else {
						//INSTANTIATE NEW OBJECT
						newGate = Instantiate (gatePrefab, Vector3.zero, Quaternion.identity) as Gate;
						newGate.transform.parent = myTransform;
				}
				
				//IF NEW CURRENT GATE
				if (activeGates.Count == 0) {
						// A gate spawned with none ahead becomes current, pooled or new.
						// Otherwise the current gate advances when a gate is passed.
						SetCurrentGate (newGate);
				}
				
				//SET PREVIOUS GATE
				if (activeGates.Count > 0) {
						// Each gate is linked to the one spawned just before it, which is the last
						// in the active list.
						newGate.SetPreviousGate (activeGates [activeGates.Count - 1]);
				}
						
				//CREATE GATE
				newGate.CreateGate (spawnDistance, difficulty);

				//SET COLOR FADE PROPERTIES
				newGate.SetColorFadeProperties (gateColorStaticDistance, gateColorFadeDistance);
							
				//BOOST GATES
				if (newGate.GetType () == typeof(BoostGate)) {
						// The boost amount is set on every spawn, because pooled boost gates keep
						// their old settings.
						newGate.GetComponent<BoostGate> ().SetBoostAmount (boostSpeed);
				} else {
						//ENEMY GATES
				}
				
				//ADD TO ACTIVE LIST
				SpawnedGate (newGate);

				return newGate;			
		}
		
		//SPAWN GATE
		public Gate SpawnGate (float spawnDistance, Gate gatePrefab, bool[] gateTeeth)
		{	
				//SPAWN FROM INACTIVE SHAPES (IF AVAILABLE)
				newGate = inactiveGates.Find (gate => gate.GetType () == gatePrefab.GetType ());
				if (newGate != null) {
						//ACTIVATE GAMEOBJECT
						newGate.gameObject.SetActive (true);

						//REMOVE FROM INACTIVE LIST
						inactiveGates.Remove (newGate);
				} else {
						//INSTANTIATE NEW OBJECT
						newGate = Instantiate (gatePrefab, Vector3.zero, Quaternion.identity) as Gate;
						newGate.transform.parent = myTransform;
				}
				
				//IF NEW CURRENT GATE
				if (activeGates.Count == 0) {
						SetCurrentGate (newGate);
				}
				
				//SET PREVIOUS GATE
				if (activeGates.Count > 0) {
						newGate.SetPreviousGate (activeGates [activeGates.Count - 1]);
				}
						
				//CREATE GATE
				newGate.CreateGate (spawnDistance, gateTeeth);
				
				//SET COLOR FADE PROPERTIES
				newGate.SetColorFadeProperties (gateColorStaticDistance, gateColorFadeDistance);
				
				//BOOST GATES
				if (newGate.GetType () == typeof(BoostGate)) {
						newGate.GetComponent<BoostGate> ().SetBoostAmount (boostSpeed);
				} else {
						//ENEMY GATES
				}
				
				//ADD TO ACTIVE LIST
				SpawnedGate (newGate);

				return newGate;			
		}
		
		//SPAWN GATE
		public Gate SpawnGate (float spawnDistance, Gate gatePrefab, int[] gateTeethIndexes)
		{	
				//SPAWN FROM INACTIVE SHAPES (IF AVAILABLE)
				newGate = inactiveGates.Find (gate => gate.GetType () == gatePrefab.GetType ());
				if (newGate != null) {
						//ACTIVATE GAMEOBJECT
						newGate.gameObject.SetActive (true);

						//REMOVE FROM INACTIVE LIST
						inactiveGates.Remove (newGate);
				} else {
						//INSTANTIATE NEW OBJECT
						newGate = Instantiate (gatePrefab, Vector3.zero, Quaternion.identity) as Gate;
						newGate.transform.parent = myTransform;
				}
				
				//IF NEW CURRENT GATE
				if (activeGates.Count == 0) {
						SetCurrentGate (newGate);
				}
				
				//SET PREVIOUS GATE
				if (activeGates.Count > 0) {
						newGate.SetPreviousGate (activeGates [activeGates.Count - 1]);
				}
						
				//CREATE GATE
				newGate.CreateGate (spawnDistance, gateTeethIndexes);
						
				//SET COLOR FADE PROPERTIES
				newGate.SetColorFadeProperties (gateColorStaticDistance, gateColorFadeDistance);

				//BOOST GATES
				if (newGate.GetType () == typeof(BoostGate)) {
						newGate.GetComponent<BoostGate> ().SetBoostAmount (boostSpeed);
				} else {
						//ENEMY GATES
				}
				
				//ADD TO ACTIVE LIST
				SpawnedGate (newGate);
	
				return newGate;			
		}
		
		//SPAWNED A NEW GATE
		public void SpawnedGate (Gate _gate)
		{
				//ADD TO ACTIVE LIST
				activeGates.Add (_gate);
				
				totalSpawnedGates ++;
				shapeSpawnedGates ++;
				
				ShapeController.inst.SpawnedGate ();
										
				//CALL SPAWN GATE EVENT
				if (OnSpawnGate != null) {
						OnSpawnGate ();
				}
		}


		//DESTROY ALL GATES
		public void DestroyAllGates ()
		{
				//DESTROY ALL ACTIVE
				for (int i=0; i<activeGates.Count; i++) {
						Destroy (activeGates [i].gameObject);
						activeGates.RemoveAt (i);
						i--;
				}
				
				//DESTROY ALL INACTIVE
				for (int i=0; i<inactiveGates.Count; i++) {
						Destroy (inactiveGates [i].gameObject);
						inactiveGates.RemoveAt (i);
						i--;
				}
		}
		
		//SHAPE CHANGED
		public void ShapeChanged ()
		{
				// Only the per-shape counter resets when the shape changes. The totals carry on.
				shapeSpawnedGates = 0;
		}
}
