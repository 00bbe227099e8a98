/*
 * Steps through a texture list with the minus and equals keys and shows the current frame on one
 * material of this renderer every frame.
 */
using UnityEngine;

public class ManualSpriteSheet : MonoBehaviour {
	
	public System.Collections.Generic.List< Texture > images;
	public int materialID;
	public int currentFrame;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Minus)) {
			this.currentFrame -= 1;
		}
		if (Input.GetKeyDown(KeyCode.Equals)) {
			this.currentFrame += 1;
		}
		if (this.currentFrame < 0) {
			this.currentFrame = 0;
		}
		base.renderer.materials[ this.materialID ].SetTexture("_MainTex", this.images[ this.currentFrame % this.images.Count ]);
	}

}
