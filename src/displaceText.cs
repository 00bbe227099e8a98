/*
 * Each frame sets the z scale to half a Perlin noise sample over time, between 0 and about half
 * heightScale.
 */
using UnityEngine;

public class displaceText : MonoBehaviour {

    public float heightScale = 1.0f;
    public float xScale = 0.5f;

    void Update () {

        float pElevation = heightScale * Mathf.PerlinNoise(Time.time * xScale, 0.0f);
        Vector3 pScale = transform.localScale;
        pScale.z = (pElevation - pElevation / 2.0f);
        transform.localScale = pScale;
    }
}
