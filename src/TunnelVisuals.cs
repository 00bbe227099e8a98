/*
 * Drives the tunnel's colors and texture scrolling each frame. TunnelVisuals first updates
 * MasterTunnelProperties, which ticks light flares and brightness, color and color-strength
 * tweens. It then advances the gradient timer and has each TunnelMaterial scroll its texture
 * offset and set its tint. Each material's color goes through MasterTunnelProperties.ProcessColor:
 * blended toward the master color, pushed toward red by danger, then lightened or darkened by
 * brightness plus flares. An optional cap object is tinted and widened from the same values, and
 * game-mode and game-end calls rebuild or reset these pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class TunnelVisuals : MonoBehaviour {
	/// <summary>
	/// Set in Awake; MasterTunnelProperties and TunnelMaterial reach the gradient, timer and master
	/// properties through it.
	/// </summary>
	public static TunnelVisuals inst;
	
	public bool createTunnelCap;
	public PathPolyFace tunnelCapPrefab;
	public PathPolyFace tunnelCap;
	
	public bool createTunnelCapCollider;
	public TunnelCapCollider tunnelCapCollider;
	
	public MasterTunnelProperties masterTunnelProperties;
	public TunnelMaterial[] tunnelMaterials;
	public TunnelMaterial gridMaterial;
	public TunnelMaterial lineMaterial;
	
	public AudioAnalyser audioAnalyser;
	
	/// <summary>
	/// Sampled by MasterTunnelProperties.UpdateColor at colorTimer wrapped into 0 to 1.
	/// </summary>
	public Gradient colorGradient;
	public Gradient colorGradientPosition;
	public Color[] colors;
	
	public float colorTimer;
	public float colorDefaultSpeed;
	public float colorRotatingSpeed;
	public float colorShapeChangingSpeed;
	public Color currentColor;
	
	public int colorIndex1;
	public int colorIndex2;
	
	void Awake () {
		inst = this;
	}
	
	public void StartTunnelVisuals () {
	}
	
	/// <summary>
	/// Master properties are updated first, so brightness, color and strength are current before
	/// materials process their colors this frame.
	/// </summary>
	public void UpdateTunnelVisuals () {
		masterTunnelProperties.UpdateProperties();
		UpdateColor();
		UpdateMaterials();
		
		// With a clamped brightness of 0.5, the cap's lightness is halved and its width becomes 1
		// + 0.5 * 3 = 2.5.
		if(inst.tunnelCap) {
			Color col = Color.Lerp(currentColor, masterTunnelProperties.color, masterTunnelProperties.colorStrength);
			HSLColor cHSLColor = (HSLColor)col;
			cHSLColor.l *= masterTunnelProperties.GetBrightness();
			col = (Color)cHSLColor;
			inst.tunnelCap.SetColor(col);
			inst.tunnelCap.SetWidth(1 + (masterTunnelProperties.GetBrightness() * 3));
		}
	}
	
	public void ChangeGameMode () {
		InitTunnelCap();
		InitTunnelCapCollider();
		ResetMaterials();
		UpdateColor();
	}
	
	public void StartGame () {
		colorTimer = 0;
	}
	
	public void EndGame () {
		// Once the destroy takes effect, the Unity object's bool check on tunnelCap is false, so
		// the cap updates here stop touching it.
		if(tunnelCap) Destroy(tunnelCap.gameObject);
		ResetMaterials();
		colorTimer = 0;
	}
	
	void InitTunnelCap () {
		if(createTunnelCap) {
			// The cap sits at the renderer's start distance, with twice the pipe radius and the
			// shape's edge count there.
			tunnelCap = (PathPolyFace)GameObject.Instantiate(tunnelCapPrefab, transform.position, transform.rotation);
			tunnelCap.SetDistance(TunnelRenderer.inst.startDistance);
			tunnelCap.SetRadius(ShapeController.inst.GetPipeRadiusAtDist(TunnelRenderer.inst.startDistance) * 2);
			tunnelCap.SetWidth(6);
			tunnelCap.SetNumFaces(ShapeController.inst.GetShapeEdgesAtDist(TunnelRenderer.inst.startDistance, false));	
		}
	}
	
	void InitTunnelCapCollider () {
		if(createTunnelCapCollider) {
			tunnelCapCollider.CreateTunnelCap(8);
		}
		else {
			tunnelCapCollider.ClearTunnelCap();
		}
	}
	
	/// <summary>
	/// The timer only advances while Playing, with an extra term while the shape is changing. With
	/// speeds 0.1 and 0.4 it gains 0.5 per second during a change, so the gradient cycles every 2
	/// seconds.
	/// </summary>
	void UpdateColor () {
		if(GameController.inst.gameState == GameStates.Playing) {
			colorTimer += Time.deltaTime * colorDefaultSpeed;
			if(ShapeController.inst.IsChangingShapeAtDist(Player.inst.distance)) {
				colorTimer += Time.deltaTime * colorShapeChangingSpeed;
			}
		}
	}
	
	void SetColor (Color newColor) {
		currentColor = newColor;
		if(tunnelCap) tunnelCap.SetColor(currentColor);
	}
	
	void ResetMaterials () {
		for(int i = 0; i < tunnelMaterials.Length; i++){
			tunnelMaterials[i].Reset();
		}
		gridMaterial.Reset();
		lineMaterial.Reset();
	}
	
	void UpdateMaterials () {
		for(int i = 0; i < tunnelMaterials.Length; i++){
			tunnelMaterials[i].Update();
		}
		gridMaterial.Update();
		lineMaterial.Update();
	}
	
	public void UpdateMasterProperties () {
		
	}
}

/// <summary>
/// A timed intensity pulse: the timer runs toward time, and intensity is the curve at the
/// normalized time, scaled from 0 to targetIntensity. The owner removes it once alive turns false.
/// </summary>
[System.Serializable]
public class LightFlare {
	public float currentIntensity = 0;
	public float timer = 0;
	
	public AnimationCurve intensityCurve = new AnimationCurve();
	
	public float targetIntensity = 0.5f;
	public float time = 1;
	
	public bool alive = true;
	
	public LightFlare () {
		intensityCurve = AnimationCurveExtensions.BellCurve(0.1f, 1);
	}
	
	public LightFlare (AnimationCurve _intensityCurve) {
		intensityCurve = _intensityCurve;
	}
	
	public LightFlare (float _time, float _intensity) {
		time = _time;
		targetIntensity = _intensity;
		intensityCurve = AnimationCurveExtensions.BellCurve(0.1f, 1);
	}
	
	public LightFlare (float _time, float _intensity, AnimationCurve _intensityCurve) {
		time = _time;
		targetIntensity = _intensity;
		intensityCurve = _intensityCurve;
	}
	
	public void Update () {
		timer += Time.deltaTime;
		// Mathf.Lerp clamps its t, so intensity stays between 0 and targetIntensity whatever the
		// curve returns.
		currentIntensity = Mathf.Lerp(0, targetIntensity, intensityCurve.Evaluate(timer / time));
		if(timer > time) alive = false;
	}
}

/// <summary>
/// Shared state read by every TunnelMaterial: flares, brightness, master color, color strength and
/// danger. Each tweened value has its own start, target, timer and duration.
/// </summary>
[System.Serializable]
public class MasterTunnelProperties {
	Color tmpColor;
	HSLColor tmpHSLColor;
	
	public List<LightFlare> flares = new List<LightFlare>();
	
	public float

	danger;
	public float brightness = 1;
	public float dangerColorFactor = 1;
	public AnimationCurve brightnessClampCurve;
	
	public Color color = Color.blue;
	
	public float flareBrightness = 0;
	
	float lastTargetBrightness;
	float targetBrightness;
	float brightnessTweenTimer;
	float brightnessTweenTime;
	
	Color lastTargetColor;
	Color targetColor;
	float colorTweenTimer;
	float colorTweenTime;
	
	public float colorStrength = 0;
	
	float lastTargetColorStrength;
	float targetColorStrength;
	float colorStrengthTweenTimer;
	float colorStrengthTweenTime;
	
	public MasterTunnelProperties () {
	}
	
	public void UpdateProperties () {
		UpdateFlares();
		UpdateBrightness();
		UpdateColor();
		UpdateColorStrength();
	}
	
	/// <summary>
	/// Brightness 1 with flares at 0.3 and 0.2 evaluates the clamp curve at 1.5.
	/// </summary>
	public float GetBrightness () {
		return brightnessClampCurve.Evaluate(brightness + flareBrightness);
	}
	
	public void CreateFlare () {
		flares.Add(new LightFlare());
	}
	
	public void CreateFlare (float _time, float _intensity) {
		flares.Add(new LightFlare(_time, _intensity));
	}
	
	public void CreateFlare (float _time, float _intensity, AnimationCurve _intensityCurve) {
		flares.Add(new LightFlare(_time, _intensity, _intensityCurve));
	}
	
	/// <summary>
	/// The sum is rebuilt each frame, and a flare that just died still counts this frame. The i--
	/// keeps the flare that moves into the removed slot from being skipped.
	/// </summary>
	public void UpdateFlares () {
		flareBrightness = 0;
		for(int i = 0; i < flares.Count; i++) {
			flares[i].Update();
			flareBrightness += flares[i].currentIntensity;
			if(!flares[i].alive) {
				flares.RemoveAt(i);
				i--;
			}
		}
	}
	
	public Color ProcessColor (Color _color) {
		// Blends the input toward the master color by colorStrength, then toward red by danger
		// times dangerColorFactor: danger 0.5 and factor 1 land halfway to red.
		tmpColor = Color.Lerp(_color, color, colorStrength);
		tmpColor = Color.Lerp(tmpColor, Color.red, danger * dangerColorFactor);
		
		HSLColor ret = (HSLColor)tmpColor;
		ret.l *= GetBrightness();
		return (Color)ret;
	}
	
	public void SetDanger (float newDanger) {
		danger = newDanger;
	}
	
	public void UpdateBrightness () {
		// A tween duration of zero or less never enters this branch, so the value stays where it
		// was. Otherwise it eases linearly from the recorded start to the target.
		if(brightnessTweenTimer < brightnessTweenTime) {
			brightnessTweenTimer += Time.deltaTime;
			SetBrightness(Mathf.Lerp(lastTargetBrightness, targetBrightness, brightnessTweenTimer / brightnessTweenTime));
		}
	}
	
	public void SetBrightness (float _brightness) {
		brightness = _brightness;
	}
	
	public void TweenBrightness (float _brightness, float time) {
		lastTargetBrightness = brightness;
		targetBrightness = _brightness;
		
		brightnessTweenTime = time;
		brightnessTweenTimer = 0;
	}
	
	public void UpdateColor () {
		if(GameController.inst.gameState == GameStates.Playing) {
			// During play the gradient overwrites color every frame, but a running color tween is
			// applied after it and wins for that frame.
			color = TunnelVisuals.inst.colorGradient.Evaluate(Mathf.Repeat(TunnelVisuals.inst.colorTimer, 1));
		}
		if(colorTweenTimer < colorTweenTime) {
			colorTweenTimer += Time.deltaTime;
			SetColor(Color.Lerp(lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
		}
	}
	
	public void SetColor (Color _color) {
		color = _color;
	}
	
	public void TweenColor (Color _color, float time) {
		lastTargetColor = color;
		targetColor = _color;
		
		colorTweenTime = time;
		colorTweenTimer = 0;
	}
	
	public void UpdateColorStrength () {
		if(colorStrengthTweenTimer < colorStrengthTweenTime) {
			colorStrengthTweenTimer += Time.deltaTime;
			SetColorStrength(Mathf.Lerp(lastTargetColorStrength, targetColorStrength, colorStrengthTweenTimer / colorStrengthTweenTime));
		}
	}
	
	public void SetColorStrength (float _colorStrength) {
		colorStrength = _colorStrength;
	}
	
	public void TweenColorStrength (float _colorStrength, float time) {
		lastTargetColorStrength = colorStrength;
		targetColorStrength = _colorStrength;
		
		colorStrengthTweenTime = time;
		colorStrengthTweenTimer = 0;
	}
}

/// <summary>
/// Scrolls and tints one material slot, chosen by materialID, on the TunnelRenderer's renderer.
/// </summary>
[System.Serializable]
public class TunnelMaterial {
	public int materialID;
	public Material mat;
	
	public HSLColor tmpHSLColor;
	float colorTweenTimer;
	float colorTweenTime;
	Color targetColor;
	public Color currentColor = Color.white;
	public Color currentColorWithDanger = Color.white;
	public Color processedColor = Color.white;
	Color lastTargetColor;
	
	public Vector2 position;
	public Vector2 speed;
	public Vector2 calculatedSpeed;
	
	public bool pulseToMusic = true;
	
	public float brightness = 1f;
	public float lightnessBoost = 1;
	public float opacity = 1f;
	
	public void Reset () {
		speed = Vector2.zero;
		position = Vector2.zero;
		TunnelRenderer.inst.renderer.materials[materialID].SetTextureOffset("_MainTex", new Vector2(position.x, position.y));
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		calculatedSpeed = speed;
		// The offset accumulates speed times deltaTime: a speed of (0.5, 0) moves U by 0.5 each
		// second.
		position += calculatedSpeed * Time.deltaTime;
		TunnelRenderer.inst.renderer.materials[materialID].SetTextureOffset("_MainTex", 
				new Vector2(position.x, position.y));
		
		if(colorTweenTimer < colorTweenTime) {
			colorTweenTimer += Time.deltaTime;
			SetColor(Color.Lerp(lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
		}
		
		processedColor = TunnelVisuals.inst.masterTunnelProperties.ProcessColor(currentColor);
		// Alpha is forced to opacity after processing, so the master blend never changes
		// transparency.
		processedColor.a = opacity;
		
		TunnelRenderer.inst.renderer.materials[materialID].SetColor("_Color", processedColor);
		
		// The red assigned here is only processed on the next Update, because processedColor was
		// already computed above.
		if(GameController.inst.gameState == GameStates.GameOver){
			SetColor(Color.red);
		}
		
		if(pulseToMusic) {
		}
	}
	
	public void SetColorWithDanger () {
		
	}
	
	public void SetColor (Color newColor) {
		currentColor = newColor;
	}
	
	public void TweenColor (Color newColor, float time) {
		lastTargetColor = currentColor;
		targetColor = newColor;
		colorTweenTime = time;
		colorTweenTimer = 0;
	}
	
	public void TweenOpacity (float newOpacity, float time) {
		
	}
}
