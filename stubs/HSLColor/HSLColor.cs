// Stand-in for the HSL colour helper: a colour as hue, saturation, lightness and alpha, each 0..1, converting to and from Color.
using UnityEngine;

public struct HSLColor {
	public float h, s, l, a;

	public static implicit operator HSLColor(Color c) {
		HSLColor hsl;
		float max = Mathf.Max(c.r, Mathf.Max(c.g, c.b)), min = Mathf.Min(c.r, Mathf.Min(c.g, c.b));
		float d = max - min;
		hsl.l = (max + min) / 2;
		hsl.a = c.a;
		if (d == 0) {
			// A grey has no hue and no saturation.
			hsl.h = hsl.s = 0;
			return hsl;
		}
		hsl.s = hsl.l > 0.5f ? d / (2 - max - min) : d / (max + min);
		if (max == c.r) hsl.h = (c.g - c.b) / d + (c.g < c.b ? 6 : 0);
		else if (max == c.g) hsl.h = (c.b - c.r) / d + 2;
		else hsl.h = (c.r - c.g) / d + 4;
		hsl.h /= 6;
		return hsl;
	}

	public static implicit operator Color(HSLColor hsl) {
		// Lightness and saturation past 0..1 (e.g. after scaling by brightness) are held to it; hue wraps.
		float l = Mathf.Clamp01(hsl.l), s = Mathf.Clamp01(hsl.s), h = hsl.h - Mathf.Floor(hsl.h);
		if (s == 0) return new Color(l, l, l, hsl.a);
		float q = l < 0.5f ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
		return new Color(Channel(p, q, h + 1f / 3), Channel(p, q, h), Channel(p, q, h - 1f / 3), hsl.a);
	}

	// One RGB channel from the hue, the channels being a third of the hue circle apart.
	static float Channel(float p, float q, float t) {
		if (t < 0) t += 1;
		if (t > 1) t -= 1;
		if (t < 1f / 6) return p + (q - p) * 6 * t;
		if (t < 0.5f) return q;
		if (t < 2f / 3) return p + (q - p) * (2f / 3 - t) * 6;
		return p;
	}
}
