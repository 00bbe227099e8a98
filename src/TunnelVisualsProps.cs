using UnityEngine;

[System.Serializable]
public class TunnelVisualsProps
{

    /// <summary>
    /// Color takes 0 to 1 channels, so these values sit far above that range as written.
    /// </summary>
    public Color[] colors = new Color[]{new Color(202, 230, 238, 150)};
    public bool createTunnelCap;
    public bool createTunnelCapCollider;
    public Gradient colorGradient;
}
