/*
 * Serializable tunnel appearance: a colour list, whether to create a cap and a cap collider, and a
 * colour gradient.
 */
using UnityEngine;

[System.Serializable]
public class TunnelVisualsProps
{

    /// <summary>
    /// Color32 takes 0 to 255 channels.
    /// </summary>
    public Color[] colors = new Color[]{new Color32(202, 230, 238, 150)};
    public bool createTunnelCap;
    public bool createTunnelCapCollider;
    public Gradient colorGradient;
}
