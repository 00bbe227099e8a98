/*
 * Cycles one renderer material's main texture through a list of textures at a fixed rate, in order
 * or at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomSpriteSheet : MonoBehaviour {

	public bool randomize = false;
	public List<Texture> images;
	public int materialID = 0;
	public float framesPerSecond = 24f; 
	private int currentFrame = 0;
	private float nextFrameTime = 0;
	private float frameInterval;

	// Use this for initialization
	void Start () {
		frameInterval = 1f/framesPerSecond;
	}

	// Update is called once per frame
	void Update () {
		if( Time.time > nextFrameTime ) {
			// Stepping from the last target, not Time.time, keeps the average rate; a late target
			// catches up one frame per Update.
			nextFrameTime += frameInterval;
			ChangeFrame();
		}
	}

	void ChangeFrame() {
			
		if(randomize){
			currentFrame = UnityEngine.Random.Range(0,images.Count);
		}else{
			currentFrame = (currentFrame + 1) % images.Count;
		}
		
		renderer.materials[materialID].SetTexture("_MainTex", images[currentFrame]);
			
	}
}
