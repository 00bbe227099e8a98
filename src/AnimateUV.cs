using UnityEngine;

/// <summary>
/// Scrolls the main texture offset on one material at scrollSpeed units per second.
/// </summary>
public class AnimateUV : MonoBehaviour {
	public int materialID;
	public Vector2 scrollSpeed;
	public Vector2 scrollPos;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		scrollPos = new Vector2(scrollPos.x + scrollSpeed.x * Time.deltaTime,scrollPos.y + scrollSpeed.y * Time.deltaTime);
		
		renderer.materials[materialID].SetTextureOffset("_MainTex",scrollPos);
	
	}
}
