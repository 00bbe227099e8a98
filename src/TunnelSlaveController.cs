/*
 * Singleton that spawns PathPolyFace copies from a prefab at its own transform and keeps every
 * spawned copy in pathPolyFaces.
 */
using UnityEngine;
using System.Collections.Generic;

public class TunnelSlaveController : MonoBehaviour {
	
	public static TunnelSlaveController inst;
	
	public PathPolyFace pathPolyFacePrefab;
	public PathPolyFace tmpPathPolyFace;
	public List<PathPolyFace> pathPolyFaces = new List<PathPolyFace>();
	
	void Awake () {
		inst = this;
	}
	
	void Update () {
	
	}
	
	public void CreatePolyPathFace()
	{
		tmpPathPolyFace = Instantiate(pathPolyFacePrefab, transform.position, transform.rotation) as PathPolyFace;
		// Settings are applied after Instantiate, to the new copy, so the prefab itself is left
		// unchanged.
		tmpPathPolyFace.numFaces = 3f;
		tmpPathPolyFace.width = 3f;
		tmpPathPolyFace.speed = 10f;
		pathPolyFaces.Add(tmpPathPolyFace);
	}
}
