/*
 * Serializable tunnel settings: an integer tunnel length, defaulting to 6, and a start distance.
 */
using UnityEngine;

[System.Serializable]
public class TunnelProps
{

    public int tunnelLength = 6;
    public float startDistance;
}
