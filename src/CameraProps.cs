/*
 * Serializable camera settings: field of view, background colour and a switch for speed-based
 * field of view.
 */
using UnityEngine;

[System.Serializable]
public class CameraProps
{

    public float FOV = 95;
    public Color backgroundColor = Color.black;
    public bool useSpeedFOV = true;
}
