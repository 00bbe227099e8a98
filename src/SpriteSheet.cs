using UnityEngine;

/// <summary>
/// Steps through a grid atlas by setting the texture offset and scale, and only updates when the
/// frame index changes.
/// </summary>
public class SpriteSheet : MonoBehaviour {

	public int tilesX = 24;
	public int tilesY = 1;
	public float framesPerSecond = 10f;
	public int materialID;

	public bool randomFrame;

	int timeIndex;
	public int index;
	float uIndex;
	float vIndex;
	Vector2 size;
	Vector2 offset;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(timeIndex == (int)(Time.time * framesPerSecond)){
			return;
		}else{
			timeIndex = (int)(Time.time * framesPerSecond);
		
			// Find out which index we should display
			if(randomFrame){
				index = UnityEngine.Random.Range(0,(tilesX*tilesY));
			}else{
				index = timeIndex % (tilesX*tilesY);
			}
			
			// Calculate Size;
			size = new Vector2(1.0f / tilesX, 1.0f / tilesY);
			
			// Split into horizontal and vertical index
			uIndex = index % tilesX;
			// Integer division gives the row; the V offset is flipped so row 0 is the top of the
			// texture.
			vIndex = index / tilesX;
			
			// calculate offset
			offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
			
			renderer.materials[materialID].SetTextureOffset("_MainTex", offset);
			renderer.materials[materialID].SetTextureScale("_MainTex", size);
		}
	}
}
