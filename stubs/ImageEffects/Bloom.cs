// Stand-in for the bloom image effect: holds the quality and lens flare strength it is given; nothing is rendered.
using UnityEngine;

public class Bloom : MonoBehaviour {
	public enum BloomQuality { Cheap, High }

	public BloomQuality quality;
	public float lensflareIntensity;
}
