// Stand-in for the fractal noise helper: sums octaves of Perlin noise into a hybrid multifractal.
using System;

public class FractalNoise {
	readonly Perlin noise;
	readonly float lacunarity, octaves;
	// Weight of each octave: frequency to the power -h, so a larger h makes the fine octaves fainter.
	readonly float[] exponents;

	public FractalNoise(float h, float lacunarity, float octaves, Perlin noise) {
		this.noise = noise;
		this.lacunarity = lacunarity;
		this.octaves = octaves;
		exponents = new float[Math.Max(1, (int)Math.Ceiling(octaves))];
		float frequency = 1;
		for (int i = 0; i < exponents.Length; i++) {
			exponents[i] = (float)Math.Pow(frequency, -h);
			frequency *= lacunarity;
		}
	}

	// Rough areas stay rough and smooth areas smooth: each octave is weighted by the octaves before it.
	public float HybridMultifractal(float x, float y, float offset) {
		float result = (noise.Noise(x, y) + offset) * exponents[0];
		float weight = result;
		for (int i = 1; i < octaves && weight > 0.001f; i++) {
			x *= lacunarity; y *= lacunarity;
			if (weight > 1) weight = 1;
			float signal = (noise.Noise(x, y) + offset) * exponents[i];
			// A fractional octave count adds only that share of the last octave.
			result += Math.Min(1, octaves - i) * weight * signal;
			weight *= signal;
		}
		return result;
	}
}
