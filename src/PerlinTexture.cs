/*
 * Fills a size-pixel texture with hybrid multifractal noise and sets it as this renderer's main
 * texture with point filtering, once at Start and again every frame while update is set. Sample
 * coordinates drift by Time.time*timeScale, so regenerated frames scroll.
 */
using UnityEngine;

public class PerlinTexture : MonoBehaviour 
{
	public Vector2 size = new Vector2 ( 128 , 128 );
	public float timeScale = 1;
	public bool update = false;
	public bool gray = true;
	public bool monochrome = false;

	public float lacunarity = 6.18f;
	public float h = 0.69f;
	public float octaves = 8.379f;
	public float offset = 0.75f;
	public float scale = 0.09f;
	private float offsetPos;

	private Perlin perlin;
	private FractalNoise	 fractal;
	private Texture2D  texture;
	
	void Start () 
	{
		texture = new Texture2D ( (int) size.x , (int) size.y , TextureFormat.RGB24 , false);
		GeneratePerlinTexture();
		ApplyTexture();
	}
	
	void Update () 
	{
		if ( update )
		{
			GeneratePerlinTexture();
			ApplyTexture();
		}
	}
	
	void GeneratePerlinTexture ()
	{
		if ( perlin == null )
		{
			perlin = new Perlin();
		}
		
		// The Perlin source is made once, but the fractal is rebuilt on every pass so that edits
		// to h, lacunarity and octaves take effect.
		fractal = new FractalNoise ( h , lacunarity , octaves , perlin );
		
		for ( int y=0 ; y<size.y ; y++ )
		{
			for ( int x=0 ; x<size.x ; x++ )
			{
				// special case for monochrome
				if ( monochrome )
				{
					// monochrome wins over gray; rounding each sample to the nearest whole number
					// gives hard-edged values.
					float perlinResult = Mathf.Round ( fractal.HybridMultifractal ( x * scale + Time.time * timeScale , y * scale + Time.time * timeScale , offset ) );
					texture.SetPixel ( x , y , new Color ( perlinResult , perlinResult , perlinResult , 1 ) );
				}
				// gray
				else if ( gray )
				{
					float perlinResult = fractal.HybridMultifractal ( x * scale + Time.time * timeScale , y * scale + Time.time * timeScale , offset );
					texture.SetPixel ( x , y , new Color ( perlinResult , perlinResult , perlinResult , 1 ) );
				}
				else
				{
					offsetPos = Time.time * timeScale;
					// Each channel samples at its own fixed offset and drifts at its own rate per
					// axis, so the three channels differ and move apart over time.
					float perlinResultR = fractal.HybridMultifractal ( x * scale + ( 00f ) + offsetPos * 0.6f , y * scale + ( 00f ) + offsetPos * 0.6f , offset );
					float perlinResultG = fractal.HybridMultifractal ( x * scale + ( 161.7f ) + offsetPos * 0.2f , y * scale + ( 161.7f ) + offsetPos * 0.3f , offset );
					float perlinResultB = fractal.HybridMultifractal ( x * scale + ( 591.1f ) + offsetPos * 1 , y * scale + ( 591.1f ) + offsetPos * 0.1f , offset );
					texture.SetPixel ( x , y , new Color ( perlinResultR , perlinResultG , perlinResultB , 1 ) );
				}
			}
		}

		// Apply uploads the SetPixel changes; without it the texture would not change on the GPU.
		texture.Apply();
	}
	
	void ApplyTexture ()
	{
		renderer.material.SetTexture ( "_MainTex", texture );
		renderer.material.mainTexture.filterMode = FilterMode.Point;
	}
}
