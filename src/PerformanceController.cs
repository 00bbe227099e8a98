/*
 * Picks one of five quality presets and pushes it to the engine and the rendering components.
 * Unless force is set, Awake derives a level from 0 to 4 from the platform and system memory.
 * Otherwise the inspector's quality and qualitySetting stay as they are. Start applies the preset
 * once to the engine quality level, the tunnel renderer, the camera effects and the CRT effect.
 * The two context-menu entries step the level and apply it again.
 */
using System;
using UnityEngine;

public class PerformanceController : MonoBehaviour {

	public static PerformanceController inst;

	public int fillRate;
	public int graphicsMemory;
	public int systemMemory;

	public QualitySettingProps qualitySetting;

	public QualitySettingProps qualitySettingFastest;
	public QualitySettingProps qualitySettingFast;
	public QualitySettingProps qualitySettingGood;
	public QualitySettingProps qualitySettingGreat;
	public QualitySettingProps qualitySettingBest;

	public bool force = true;

	/// <summary>
	/// Index into the five presets, from 0 (fastest) to 4 (best), kept in that range by
	/// SetQualityLevel.
	/// </summary>
	public int quality = 2;

	void Awake () {
		inst = this;
		if (!force) {
			SetQualityLevel(AutoCalculateQuality ());
		}
	}

	// Use this for initialization
	void Start () {
		ApplyQualitySettings ();
	}

	void ApplyQualitySettings () {
		// The second argument makes expensive changes such as anti-aliasing apply immediately.
		QualitySettings.SetQualityLevel (qualitySetting.qualitySetting, true);

		TunnelRenderer.inst.qualityFactor = qualitySetting.tunnelQuality;
		TunnelRenderer.inst.tunnelLength = qualitySetting.tunnelLength;

		// Chromatic aberration only has on and off here: any setting other than Off enables it.
		// Bloom, blur and CRT each receive their own quality level.
		if (qualitySetting.enableChromaticAbberation == AbberationEffectQualitySettings.Off) {
			CameraController.inst.chromaticAbberation.enabled = false;
		}
		else {
			CameraController.inst.chromaticAbberation.enabled = true;
		}
		CameraController.inst.bloomController.SetQualityLevel (qualitySetting.enableBloom);
		CameraController.inst.blurController.SetQualityLevel (qualitySetting.enableBlur);
		GUIController.inst.crtEffectController.SetQualityLevel (qualitySetting.enableCRTEffect);
	}

	// Debug
	[ContextMenu("Decrease Quality")]
	public void DecreaseQuality () {
		SetQualityLevel (quality - 1);
		ApplyQualitySettings ();
	}
	[ContextMenu("Increase Quality")]
	public void IncreaseQuality () {
		SetQualityLevel (quality + 1);
		ApplyQualitySettings ();
	}
	
	public int AutoCalculateQuality () {
		fillRate = SystemInfo.graphicsPixelFillrate;
		graphicsMemory = SystemInfo.graphicsMemorySize;
		systemMemory = SystemInfo.systemMemorySize;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return GetPerformanceFromIPhone();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			return GetPerformanceFromAndroid();
		}
		else {
			return GetPerformanceFromDesktop();
		}

	}

	void SetQualityLevel (int _quality) {
		// Clamping makes the debug steps stop at the ends, so increasing from 4 stays at 4 and
		// decreasing from 0 stays at 0.
		quality = Mathf.Clamp (_quality, 0, 4);
		Debug.Log ("Set Quality to: " + quality);
		switch (quality) {
			case 0:
				qualitySetting = qualitySettingFastest;
				break;
			case 1:
				qualitySetting = qualitySettingFast;
				break;
			case 2:
				qualitySetting = qualitySettingGood;
				break;
			case 3:
				qualitySetting = qualitySettingGreat;
				break;
			case 4:
				qualitySetting = qualitySettingBest;
				break;
		}
	}

	public int GetPerformanceFromIPhone () {
		// Every iPhone gets the highest preset whatever its memory.
		return 4;
	}
	public int GetPerformanceFromAndroid () {
		// Thresholds are system memory in megabytes as reported by SystemInfo. For example, 1536
		// fails the first two tests and returns 2; desktop uses the same thresholds.
		if (systemMemory <= 512) {
			return 0;
		}
		else if (systemMemory <= 1024) {
			return 1;
		}
		else if (systemMemory <= 2048) {
			return 2;
		}
		else if (systemMemory <= 4096) {
			return 3;
		}
		else {
			return 4;
		}
	}
	public int GetPerformanceFromDesktop () {
		if (systemMemory <= 512) {
			return 0;
		}
		else if (systemMemory <= 1024) {
			return 1;
		}
		else if (systemMemory <= 2048) {
			return 2;
		}
		else if (systemMemory <= 4096) {
			return 3;
		}
		else {
			return 4;
		}
	}

	[System.Serializable]
	public class QualitySettingProps {
		public int qualitySetting;

		public int tunnelQuality = 5;
		public int tunnelLength = 8;

		public BloomEffectQualitySettings enableBloom;
		public AbberationEffectQualitySettings enableChromaticAbberation;
		public BlurEffectQualitySettings enableBlur;
		public CRTEffectQualitySettings enableCRTEffect;
		public bool enableColorCorrection;
		public bool enableMotionBlur;
	}
}
