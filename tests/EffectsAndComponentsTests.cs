/*
 * Xunit tests of the game's visual effects and small components. Each test starts the game with
 * Play.Start, then drives it with Play.Do scripts of key presses, clicks and waits, or with
 * Program.Frames, and reads back the state the components leave. Add and Prefab build fresh
 * components in the running scene or in a prefab. NoErrors, called at the end of many tests, fails
 * when any log line mentions an exception.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Q = PerformanceController.QualitySettingProps;

public class EffectsAndComponentsTests {
	/// <summary>A new object in the running scene with the given components (a renderer gets a material), then T.</summary>
	static T Add<T>(params Type[] first) where T : Component {
		GameObject go = new GameObject(typeof(T).Name, first);
		// Without a shared material the stub renderer's material getter returns null, and tests
		// here read renderer.material directly.
		if (go.renderer) go.renderer.sharedMaterial = new Material(Shader.Find("x"));
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The object becomes a prefab through EngineLoop.MakePrefab before T is added; the pulse and
	/// path tests hand the result to a controller's prefab field.
	/// </summary>
	static T Prefab<T>() where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		EngineLoop.MakePrefab(go);
		return go.AddComponent<T>();
	}

	static void NoErrors() {
		// Only lines containing Exception fail the check, so a message logged through
		// Debug.LogError without that word still passes.
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Exception"));
	}

	/// <summary>
	/// Checks the default level 2 and its effects, then replaces the settings for levels 3 and 4
	/// and steps through them. Two extra IncreaseQuality calls leave quality at 4, and a
	/// DecreaseQuality from 0 leaves it at 0, so both ends hold.
	/// </summary>
	[Fact]
	public void QualityLevelsSwitchTheTunnelAndTheEffects() {
		Play.Start();
		PerformanceController perf = PerformanceController.inst;
		CameraController cam = CameraController.inst;
		// The tuple gathers every setting a quality level touches, so each Assert.Equal compares
		// the whole set at once.
		var effects = () => (TunnelRenderer.inst.qualityFactor, TunnelRenderer.inst.tunnelLength, QualitySettings.currentLevel, cam.bloomController.bloom.enabled, cam.bloomController.bloom.quality,
			cam.blurController.depthOfField.enabled, cam.blurController.depthOfField.blurSampleCount, GUIController.inst.crtEffectController.crtEffect.enabled, cam.chromaticAbberation.enabled);
		Assert.Equal((5f, 8, 2, true, Bloom.BloomQuality.High, true, DepthOfFieldScatter.BlurSampleCount.Medium, true, true), effects());
		// Level 3 asks for Cheap bloom with the CRT effect and aberration on; level 4 turns CRT
		// off, which the expected tuples mirror.
		perf.qualitySettingGreat = new Q { qualitySetting = 3, tunnelQuality = 4, tunnelLength = 7, enableBloom = BloomEffectQualitySettings.Cheap, enableBlur = BlurEffectQualitySettings.Medium, enableCRTEffect = CRTEffectQualitySettings.High, enableChromaticAbberation = AbberationEffectQualitySettings.Cheap };
		perf.qualitySettingBest = new Q { qualitySetting = 4, tunnelQuality = 6, tunnelLength = 9, enableBloom = BloomEffectQualitySettings.High, enableBlur = BlurEffectQualitySettings.High, enableCRTEffect = CRTEffectQualitySettings.Off, enableChromaticAbberation = AbberationEffectQualitySettings.High };
		perf.IncreaseQuality();
		Assert.Equal(3, perf.quality);
		Assert.Equal((4f, 7, 3, true, Bloom.BloomQuality.Cheap, true, DepthOfFieldScatter.BlurSampleCount.Medium, true, true), effects());
		perf.IncreaseQuality();
		perf.IncreaseQuality();
		Assert.Equal(4, perf.quality);
		Assert.Equal((6f, 9, 4, true, Bloom.BloomQuality.High, true, DepthOfFieldScatter.BlurSampleCount.High, false, true), effects());
		// In the expected tuple for level 0, bloom quality and blur sample count stay High from
		// level 4 while both effects are disabled.
		perf.quality = 0;
		perf.DecreaseQuality();
		Assert.Equal(0, perf.quality);
		Assert.Equal((3f, 6, 0, false, Bloom.BloomQuality.High, false, DepthOfFieldScatter.BlurSampleCount.High, false, false), effects());
		Assert.Equal(4, perf.AutoCalculateQuality());
		Assert.True(perf.systemMemory > 4096);
	}

	/// <summary>
	/// Blur intensity must sit between 0.45 and 0.5 after 1 s and reach 0 after 2 s, and focal size
	/// follows it as 2 − 2 × intensity; for example, an intensity of 0.5 gives a focal size of 1,
	/// and 0 gives 2.
	/// </summary>
	[Fact]
	public void LensFlareAndBlurTweenToTheirTargets() {
		Play.Start();
		BlurController blur = CameraController.inst.blurController;
		BloomController bloom = CameraController.inst.bloomController;
		Play.Do("press up\nwait 1");
		Assert.InRange(blur.blurIntensity, 0.45f, 0.5f);
		Assert.Equal(2f - 2f * blur.blurIntensity, blur.depthOfField.focalSize);
		Play.Do("wait 1");
		Assert.Equal((0f, 2f), (blur.blurIntensity, blur.depthOfField.focalSize));
		// The lens flare is checked in the same way: between 0.6 and 0.75 at 0.75 s, and 0 on both
		// the controller and the bloom effect at 1.5 s.
		Play.Do("press up\nwait 0.75");
		Assert.InRange(bloom.bloom.lensflareIntensity, 0.6f, 0.75f);
		Play.Do("wait 0.75");
		Assert.Equal((0f, 0f), (bloom.lensFlareIntensity, bloom.bloom.lensflareIntensity));
	}

	[Fact]
	public void DangerNearAGateTurnsTheSceneRedAndANewRunResetsIt() {
		Play.Start(mode: "Survival 1");
		DangerEffects danger = GUIController.inst.dangerEffects;
		MasterTunnelProperties tunnel = TunnelVisuals.inst.masterTunnelProperties;
		Play.Do("wait 0.5");
		Assert.Equal(0f, danger.danger);
		Play.Do("wait 0.6");
		Assert.InRange(danger.danger, 0.3f, 1f);
		// The background is (danger, 0, 0, 1); for example, a danger of 0.6 gives red 0.6 with no
		// green or blue.
		Assert.Equal(new Color(danger.danger, 0f, 0f, 1f), CameraController.inst.camera.backgroundColor);
		Assert.Equal(danger.danger, tunnel.danger);
		Assert.True(danger.RGBFilter.tiling < 400f);
		Play.Do("wait 1");
		Assert.Equal(GameStates.GameOver, GameController.inst.gameState);
		Assert.Equal(1f, tunnel.danger);
		// Pressing up at game over starts a new run, which must reset tunnel danger to 0 and the
		// filter tiling to 400.
		Play.Do("press up");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Assert.Equal((0f, 400f), (tunnel.danger, danger.RGBFilter.tiling));
		// A 0.5 s tween of colour strength to 1 must land exactly on 1 after 0.6 s, because the
		// assert compares the floats exactly.
		tunnel.TweenColorStrength(1f, 0.5f);
		Play.Do("wait 0.6");
		Assert.Equal(1f, tunnel.colorStrength);
	}

	[Fact]
	public void GifCreatorCapturesFramesAndWritesThemAsPngOnQuit() {
		Play.Start();
		GIFCreator gif = Play.Find<GIFCreator>();
		// A new GUID-named folder under the temp path keeps separate runs apart, so the file count
		// sees only this run's files.
		gif.folderRoot = Path.Combine(Path.GetTempPath(), "gif-" + Guid.NewGuid());
		gif.enabled = true;
		Play.Do("wait 0.5");
		Assert.InRange(gif.textures.Count, 7, 8);
		// The files are counted after EngineLoop.Quit, and there must be one PNG per captured
		// texture. The first file must start with the same eight bytes EncodeToPNG writes first.
		EngineLoop.Quit();
		string[] files = Directory.GetFiles(gif.folderRoot, "*.png", SearchOption.AllDirectories);
		Assert.Equal(gif.textures.Count, files.Length);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(files[0]).Take(8));
	}

	[Fact]
	public void MoversTurnMoveScaleAndJitterTheirObject() {
		Play.Start();
		Rotate rotate = Add<Rotate>();
		rotate.angle = new Vector3(0f, 90f, 0f);
		Translate translate = Add<Translate>();
		translate.translate = new Vector3(0f, 0f, 2f);
		displaceText displace = Add<displaceText>();
		VertJitter jitter = Add<VertJitter>(typeof(MeshFilter));
		// Three zero vertices give the jitter something to move. Afterwards there must still be
		// three, each between 1e-6 and 0.35 from the origin, so each has moved, but only a little.
		jitter.GetComponent<MeshFilter>().mesh.vertices = new Vector3[3];
		Play.Do("wait 1");
		Assert.Equal(90f, rotate.transform.eulerAngles.y, 2);
		Assert.Equal(2f, translate.transform.position.z, 2);
		Assert.InRange(displace.transform.localScale.z, 0f, 0.5f);
		Vector3[] verts = jitter.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(3, verts.Length);
		Assert.All(verts, v => Assert.InRange(v.magnitude, 1e-6f, 0.35f));
		NoErrors();
	}

	[Fact]
	public void TextComponentsTypePulseAndShowTheFrameRate() {
		Play.Start();
		TypedText typed = Add<TypedText>(typeof(TextMesh));
		typed.TypeText("HI");
		TextPulse pulse = Add<TextPulse>(typeof(TextMesh));
		pulse.gradient.colorKeys = new[] { new GradientColorKey(Color.black, 0f), new GradientColorKey(Color.white, 1f) };
		FPSRenderer fps = Add<FPSRenderer>();
		// GarbageCollectManager is added by type name; over the 1.37 s of waits at least two
		// generation-2 collections must occur.
		new GameObject("gc").AddComponent("GarbageCollectManager");
		int collections = GC.CollectionCount(2);
		Play.Do("wait 0.17");
		Assert.Equal("H", typed.textMesh.text);
		Play.Do("wait 1");
		Assert.Equal("HI", typed.textMesh.text);
		typed.TypeText("!");
		Play.Do("wait 0.2");
		Assert.Equal("HI!", typed.textMesh.text);
		Assert.True(pulse.pulseTimer > 2f);
		Assert.Equal(0.5f * (1f + Mathf.Sin(pulse.pulseTimer)), pulse.textMesh.color.r, 3);
		Assert.Equal(60f, FPSCounter.Instance.fps);
		Assert.Equal(("60 fps", Color.white), (fps.guiText.text, fps.guiText.color));
		Assert.True(GC.CollectionCount(2) >= collections + 2);
		NoErrors();
	}

	[Fact]
	public void GUITweensAndPulsesFollowGameTimeUnlessTimeScaleIndependantAndAZeroLengthTweenLands() {
		Play.Start(mode: "Survival 1");
		GUITextObject still = Add<GUITextObject>(typeof(TextMesh));
		GUITextObject independent = Add<GUITextObject>(typeof(TextMesh));
		independent.timeScaleIndependant = true;
		independent.SetPulsing(true);
		Play.Do("wait 0.5");
		// The independent pulse timer grows by pulseSpeed per unscaled second; for example, a
		// pulseSpeed of 4 gives 2 after the 0.5 s wait.
		Assert.Equal(0.5f * independent.pulseSpeed, independent.pulseTimer, 3);
		independent.SetPulsing(false);
		independent.SetColor(Color.white);
		TimeController.inst.SetTimeScale(0f);
		still.TweenOpacity(0f, 0.2f);
		independent.TweenOpacity(0f, 0.2f);
		Play.Do("wait 0.5");
		Assert.Equal((1f, 0f), (still.GetColor().a, independent.GetColor().a));
		// A zero-length tween must land on its target in one frame and clear colorTweening, even
		// though the time scale is still 0.
		still.TweenOpacity(0.5f, 0f);
		Program.Frames(1);
		Assert.Equal((0.5f, false), (still.GetColor().a, still.colorTweening));
	}

	[Fact]
	public void TextureComponentsScrollSwapAndFillTheirMaterial() {
		Play.Start();
		AnimateUV uv = Add<AnimateUV>(typeof(MeshRenderer));
		uv.scrollSpeed = new Vector2(1f, 2f);
		SpriteSheet sheet = Add<SpriteSheet>(typeof(MeshRenderer));
		sheet.tilesX = 4;
		sheet.tilesY = 2;
		Texture[] images = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		CustomSpriteSheet custom = Add<CustomSpriteSheet>(typeof(MeshRenderer));
		custom.images.AddRange(images);
		ManualSpriteSheet manual = Add<ManualSpriteSheet>(typeof(MeshRenderer));
		manual.images.AddRange(images);
		PerlinTexture perlin = Add<PerlinTexture>(typeof(MeshRenderer));
		perlin.size = new Vector2(16f, 16f);
		Play.Do("wait 0.5");
		Assert.Equal(uv.scrollPos, uv.renderer.material.mainTextureOffset);
		Assert.Equal(1f, uv.scrollPos.y / uv.scrollPos.x / 2f, 3);
		Assert.InRange(uv.scrollPos.x, 0.45f, 0.55f);
		Material m = sheet.renderer.material;
		Assert.Equal(new Vector2(0.25f, 0.5f), m.mainTextureScale);
		// With 4 by 2 tiles, each tile is 0.25 wide and 0.5 tall, and tile i sits at x = (i % 4) ×
		// 0.25, y = 0.5 − (i / 4) × 0.5; for example, index 5 gives (0.25, 0).
		Assert.Equal(new Vector2(sheet.index % 4 * 0.25f, 0.5f - sheet.index / 4 * 0.5f), m.mainTextureOffset);
		Texture shown = custom.renderer.material.mainTexture;
		Assert.Contains(shown, images);
		Program.Frames(1);
		// The custom sheet must show a different image one frame later, so it changes image every
		// frame.
		Assert.NotSame(shown, custom.renderer.material.mainTexture);
		Assert.Same(images[0], manual.renderer.material.mainTexture);
		Play.Do("press =\npress =\npress =\npress =\npress -");
		// Four presses of = and one of - leave currentFrame at 3, which shows images[0] of the
		// three; one more - shows images[2]. This fits the shown image being the frame modulo the
		// image count.
		Assert.Equal(3, manual.currentFrame);
		Assert.Same(images[0], manual.renderer.material.mainTexture);
		Play.Do("press -");
		Assert.Same(images[2], manual.renderer.material.mainTexture);
		Texture2D noise = (Texture2D)perlin.renderer.material.mainTexture;
		Assert.Equal((16, FilterMode.Point), (noise.width, noise.filterMode));
		// All 256 pixels are read with x = i % 16 and y = i / 16, and more than ten distinct
		// colours must appear, so the noise is not flat.
		Assert.True(Enumerable.Range(0, 256).Select(i => noise.GetPixel(i % 16, i / 16)).Distinct().Count() > 10);
		NoErrors();
	}

	[Fact]
	public void CameraComponentsSetTheProjectionAndPlaceObjectsOnScreen() {
		Play.Start();
		CameraMatrixTest1 test1 = Add<CameraMatrixTest1>(typeof(Camera));
		test1.left = -0.1f;
		test1.right = 0.3f;
		CameraMatrixTest2 test2 = Add<CameraMatrixTest2>(typeof(Camera));
		CameraMatrixTest3 test3 = Add<CameraMatrixTest3>(typeof(Camera));
		test3.scale = new Vector3(2f, 1f, 1f);
		CameraMatrixTest4 test4 = Add<CameraMatrixTest4>(typeof(Camera));
		CameraMatrixTest5 test5 = Add<CameraMatrixTest5>(typeof(Camera));
		OffProjection off = Add<OffProjection>(typeof(Camera));
		AsymetricProjection asym = Add<AsymetricProjection>(typeof(Camera));
		Camera ortho = Add<Camera>();
		ortho.orthographic = true;
		ortho.transform.position = new Vector3(1f, 2f, 0f);
		ScreenSpacePlane plane = Add<ScreenSpacePlane>();
		plane.camera = ortho;
		plane.SetScreenRect(new Rect(0f, 0.5f, 0.5f, 0.5f));
		ScreenSpacePosition position = Add<ScreenSpacePosition>();
		position.camera = ortho;
		position.SetScreenPosition(new Vector2(0.25f, 0.75f));
		Play.Do("wait 0.5");
		Assert.Equal((1.5f, -1f), (test1.camera.projectionMatrix[0, 0], test1.camera.projectionMatrix[3, 2]));
		Assert.Equal(0.5f, test1.camera.projectionMatrix[0, 2], 5);
		Assert.Equal(Mathf.Sin(Time.time * 1.2f) * 0.1f, test2.camera.projectionMatrix.m01, 5);
		Assert.Equal(2f * test3.originalMatrix[0, 0], test3.camera.projectionMatrix[0, 0], 5);
		Assert.Equal(Matrix4x4.Perspective(1f, 1f, 0.1f, 100f), test4.camera.projectionMatrix);
		Assert.Equal((2f, -2f), (test5.camera.projectionMatrix[0, 0], test5.camera.projectionMatrix[1, 1]));
		Assert.Equal((1f, 67.38f, 1.5f), (off.camera.aspect, MathF.Round(off.camera.fieldOfView, 2), off.camera.projectionMatrix[1, 1]));
		Assert.Equal(2.21687f, asym.camera.projectionMatrix[0, 0], 5);
		// Turning asymmetry off must give back the plain perspective matrix built from the
		// camera's own field of view, aspect and clip planes.
		asym.enable = false;
		Program.Frames(1);
		Camera c = asym.camera;
		Assert.Equal(Matrix4x4.Perspective(c.fieldOfView, c.aspect, c.nearClipPlane, c.farClipPlane), c.projectionMatrix);
		Assert.Equal(new Vector3(8.9f, 5f, 1f), plane.transform.localScale);
		Assert.Equal(new Vector3(-3.5f, -0.5f, 10f), plane.transform.position);
		// A screen height of 720 and a width of 1280 give a view 16/9 as wide as it is tall; a
		// view 10 units tall is then 160/9 wide. A quarter of that, 40/9, left of the camera's x
		// of 1 gives the expected x for screen x 0.25.
		Assert.Equal(new Vector3(1f - 40f / 9f, -0.5f, 10f), position.transform.position);
		NoErrors();
	}

	[Fact]
	public void PulsesFollowThePlayerAndAreRecycledAndTheRhythmBeats() {
		Play.Start(mode: "Survival 1");
		PulseController pulses = Add<PulseController>();
		pulses.playerPulsePrefab = Prefab<PlayerPulse>();
		pulses.autoPulsePrefab = Prefab<AutoPulse>();
		RhythmController rhythm = Add<RhythmController>();
		ShapeController.inst.shapeCurve = AnimationCurve.Linear(0f, 3f, 1f, 4f);
		Play.Do("wait 1");
		PlayerPulse follower = Play.Find<PlayerPulse>();
		Assert.Equal(Player.inst.distance - 20f, follower.distance);
		AutoPulse auto = Play.Find<AutoPulse>();
		Assert.Equal(Player.inst.speed * 2f, auto.speed);
		Assert.True(auto.distance > Player.inst.distance - 50f);
		Assert.All(new Pulse[] { follower, auto }, p => Assert.NotEmpty(p.GetComponent<MeshFilter>().sharedMesh.vertices));
		Assert.Equal(96 * 12 * 4, follower.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		// A pulse 200 ahead of the player must be switched off after one frame and kept. The next
		// CreateAutoPulse returns that same object and turns it on again.
		AutoPulse far = pulses.CreateAutoPulse(Player.inst.distance + 200f);
		Program.Frames(1);
		Assert.False(far.gameObject.activeSelf);
		Assert.Same(far, pulses.CreateAutoPulse(0f));
		Assert.True(far.gameObject.activeSelf);
		// quarterDistance must be half the player's speed, which is the distance covered in 0.5 s
		// at that speed.
		Assert.Equal((3, Player.inst.speed * 0.5f), (rhythm.currentBeat, rhythm.quarterDistance));
		NoErrors();
	}

	[Fact]
	public void PathSlavesAndPlayerLinesFollowThePath() {
		Play.Start(mode: "Survival 1");
		TunnelSlaveController slaves = Add<TunnelSlaveController>();
		slaves.pathPolyFacePrefab = Prefab<PathPolyFace>();
		slaves.CreatePolyPathFace();
		PathPolyFace face = slaves.tmpPathPolyFace;
		PathPolyLine ring = Add<PathPolyLine>();
		ring.numFaces = 5;
		PathPoly poly = Add<PathPoly>(typeof(MeshRenderer));
		poly.update = true;
		poly.TweenColor(Color.red, 0.2f);
		PathSlave slave = Add<PathSlave>();
		slave.acceleration = 4f;
		PathLine line = Add<PathLine>();
		float start = Time.time;
		Play.Do("press l\nwait 0.5");
		PathController path = PathController.inst;
		Assert.Equal(10f * (Time.time - start), face.distance, 1);
		Assert.Equal(path.GetPositionAtDist(face.distance), face.transform.position);
		// The face mesh has 12 vertices, and a ring of 5 faces has 20, four per face.
		Assert.Equal((12, 20), (face.mesh.vertices.Length, ring.mesh.vertices.Length));
		Vector2[] uv = ring.mesh.uv;
		Assert.Equal((uv[4].x, uv[5].x), (uv[7].x, uv[6].x));
		Assert.Equal(Color.red, poly.renderer.material.color);
		Assert.Equal(4f * (Time.time - start), slave.speed, 1);
		Assert.Equal(slave.speed * slave.speed / 8f, slave.distance, 1);
		Assert.Equal(path.GetPositionAtDist(slave.distance), slave.transform.position);
		Assert.Equal(12, line.line.positions.Length);
		// The line's twelfth and last point must lie on the path 120 beyond the line's own
		// distance.
		Assert.Equal(path.GetPositionAtDist(line.distance + 120f), line.line.positions[11]);
		Assert.True(Player.inst.pathLine.enabled);
		Assert.Equal(12, Player.inst.pathLine.line.positions.Length);
		// The player's speed-line camera must widen its field of view from 60 by the player's
		// speed.
		Assert.Equal(60f + Player.inst.speed, Player.inst.speedLines.cam.fieldOfView);
		SpeedLines lines = Add<SpeedLines>(typeof(ParticleSystem));
		lines.cam = Add<Camera>();
		lines.particleMaterial = new Material(Shader.Find("x"));
		lines.SetColor(Color.white);
		// A zero-length tween to clear must land in one frame, and the clear colour leaves the
		// particles not playing.
		lines.TweenColor(Color.clear, 0f);
		Program.Frames(1);
		Assert.Equal((Color.clear, false), (lines.GetColor(), lines.particles.isPlaying));
		NoErrors();
	}

	[Fact]
	public void TitleEffectsButtonsAndListenerRespond() {
		Play.Start();
		AudioListenerController listener = Add<AudioListenerController>();
		listener.TweenVolume(0f, 1f);
		TitleScreenParticles particles = GameModeController.inst.titleScreen.lockedParticles;
		GameModeController.inst.displayGameModes[1].locked = true;
		Play.Do("press up\npress right\nwait 0.4");
		// Mode 1 is marked locked, so moving right onto it must show the locked particles in red
		// and playing; moving back left stops them.
		Assert.Equal((new Color(1f, 0f, 0f, 1f), true), (particles.GetColor(), particles.particles.isPlaying));
		// The volume tween to 0 takes 1 s, so after 0.4 s the volume must be between 0.45 and 0.6,
		// and after a further 0.6 s exactly 0.
		Assert.InRange(listener.volume, 0.45f, 0.6f);
		Play.Do("press left\nwait 0.6");
		Assert.False(particles.particles.isPlaying);
		Assert.Equal(0f, listener.volume);
		bool left = false;
		VirtualRotateButtons.inst.leftButton.OnButtonDown += () => left = true;
		// A click at (136, 72) on the stub's 1280 by 720 screen must fire the left rotate button's
		// OnButtonDown handler attached just before.
		Play.Do("click 136 72");
		Assert.True(left);
		NoErrors();
	}

	[Fact]
	public void GameOverUnlockPanelsShowTheirElementsAndTheirButtonsWork() {
		// Both panel types go through the same checks; Scene.Panel<T> builds each one.
		GameOverPanel(Scene.Panel<GameOverUnlockGUI>);
		GameOverPanel(Scene.Panel<GameOverNoUnlockGUI>);
	}

	/// <summary>
	/// The panel is dynamic so that one body can reach the members both types share, such as title,
	/// score and tryAgainButton, which are resolved at run time.
	/// </summary>
	static void GameOverPanel(Func<string, Transform, GUIModeProperties> build) {
		Play.Start(mode: "Survival 1");
		dynamic panel = build("Panel", GUIController.inst.transform);
		Play.Do("wait 2");
		// Deactivating must hide the title and the try-again button and drop the blur to 0.
		// Reactivating sets the blur to 1 and shows title, score and try-again, while
		// extraBackground and the unlock text stay hidden.
		panel.SetActive(false);
		Assert.False(panel.title.gameObject.activeSelf || panel.tryAgainButton.gameObject.activeSelf);
		Assert.Equal(0f, CameraController.inst.blurController.blurIntensity);
		panel.SetActive(true);
		Assert.Equal(1f, CameraController.inst.blurController.blurIntensity);
		Assert.True(panel.title.gameObject.activeSelf && panel.score.gameObject.activeSelf && panel.tryAgainButton.gameObject.activeSelf);
		Assert.False(panel.extraBackground.gameObject.activeSelf || panel.modeUnlockText.gameObject.activeSelf);
		// UnlockGameMode must write UNLOCKED followed by the mode name into the unlock text.
		panel.UnlockGameMode("Survival 2");
		Assert.Equal("UNLOCKED Survival 2", (string)panel.modeUnlockText.textMesh.text);
		Assert.Equal(GameStates.GameOver, GameController.inst.gameState);
		// OnDown is called directly instead of a click. Try again must start a new run, and after
		// another 2 s the mode menu button must open the mode select screen.
		panel.tryAgainButton.OnDown();
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Play.Do("wait 2");
		panel.modeMenuButton.OnDown();
		Assert.Equal(TitleScreenStates.ModeSelectScreen, GameModeController.inst.titleScreen.titleScreenState);
		NoErrors();
	}
}
