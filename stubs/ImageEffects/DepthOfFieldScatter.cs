// Stand-in for the depth of field image effect: holds the sample count and focal size it is given; nothing is rendered.
using UnityEngine;

public class DepthOfFieldScatter : MonoBehaviour {
	public enum BlurSampleCount { Low, Medium, High }

	public BlurSampleCount blurSampleCount;
	public float focalSize;
}
