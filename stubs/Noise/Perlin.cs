// Stand-in for the Perlin noise helper: two-dimensional gradient noise, roughly in -1..1.
using System;

public class Perlin {
	const int Size = 256;
	// Each lattice point is hashed through a shuffled table; the fixed seed gives the same noise every run.
	readonly int[] perm = new int[Size * 2];

	public Perlin() {
		Random random = new Random(1);
		for (int i = 0; i < Size; i++) perm[i] = i;
		for (int i = Size - 1; i > 0; i--) {
			int j = random.Next(i + 1);
			int t = perm[i]; perm[i] = perm[j]; perm[j] = t;
		}
		for (int i = 0; i < Size; i++) perm[Size + i] = perm[i];
	}

	public float Noise(float x, float y) {
		int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
		float fx = x - xi, fy = y - yi;
		xi &= Size - 1; yi &= Size - 1;
		int a = perm[xi] + yi, b = perm[xi + 1] + yi;
		float u = Fade(fx), v = Fade(fy);
		// Unit gradients reach at most 1/sqrt(2) in 2-D, so scale up to about -1..1.
		return 1.41421356f * Lerp(v,
			Lerp(u, Grad(perm[a], fx, fy), Grad(perm[b], fx - 1, fy)),
			Lerp(u, Grad(perm[a + 1], fx, fy - 1), Grad(perm[b + 1], fx - 1, fy - 1)));
	}

	// Smooth step with zero first and second derivatives at 0 and 1, so the cells join without creases.
	static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
	static float Lerp(float t, float a, float b) { return a + t * (b - a); }

	// The hash picks the gradient at a lattice point; the result is its dot product with the offset from that point.
	static float Grad(int hash, float x, float y) {
		// Four axis and four diagonal directions; diagonals are scaled to unit length.
		switch (hash & 7) {
			case 0: return x;
			case 1: return -x;
			case 2: return y;
			case 3: return -y;
			case 4: return (x + y) * 0.70710678f;
			case 5: return (x - y) * 0.70710678f;
			case 6: return (-x + y) * 0.70710678f;
			default: return (-x - y) * 0.70710678f;
		}
	}
}
