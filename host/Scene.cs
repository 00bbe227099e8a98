// The game's scene, built in code the way the editor holds it: every controller the scripts reach,
// the game modes, the GUI panels, cameras, prefabs, player and tunnel. What a designer would draw
// or type gets its plainest working form: curves are linear 0 to 1, clips are silent, texts that
// would be typed in the editor show their element's name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Defaults for any option not given on the command line; a null mode means no start-mode override.
/// </summary>
public class Settings {
	public string prefs = "playerprefs.txt";
	public string scoreboard = "http://127.0.0.1:8765/";
	public int seed;
	public string mode;
	public bool gif;
	public RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
}

public static class Scene {
	public const string Name = "_Game";

	/// <summary>The GUI camera's orthographic size: it sees the tunnel cap (path distance 8) where the main camera, at the
	/// origin with a field of view of 95, draws it in mode select.</summary>
	public static readonly float GUISize = 8f * Mathf.Tan(95f * 0.5f * Mathf.Deg2Rad);

	/// <summary>Where the GUI buttons sit, at an orthographic size of 5 (x -8.9 to 8.9, y -5 to 5); Panel scales them to GUISize.</summary>
	public static readonly Dictionary<string, Vector3> ButtonPositions = new Dictionary<string, Vector3> {
		{ "tryAgainButton", new Vector3(4f, -3f, 1f) },
		{ "modeMenuButton", new Vector3(-4f, -3f, 1f) },
		{ "statsButton", new Vector3(0f, -3f, 1f) },
		{ "pauseButtonExpandTrigger", new Vector3(8f, 4.2f, 1f) },
		{ "pauseButton", new Vector3(8f, 4.2f, 1f) },
		{ "leftButton", new Vector3(-7f, -4f, 1f) },
		{ "rightButton", new Vector3(7f, -4f, 1f) },
	};

	/// <summary>
	/// The prefs path, platform and random seed are set before the scene loads, so Build and
	/// everything after it see them; the same seed gives the same random sequence.
	/// </summary>
	public static void Load(Settings settings) {
		EngineLoop.PlayerPrefsPath = settings.prefs;
		EngineLoop.Platform = settings.platform;
		Random.InitState(settings.seed);
		EngineLoop.LoadScene(Name, () => Build(settings));
	}

	/// <summary>
	/// Without a parent the object stays at the root of the scene.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Every component passes through Design right after AddComponent, so its empty curves are
	/// filled before any other setup here touches it.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component {
		T c = go.AddComponent<T>();
		Design(c, 0);
		return c;
	}

	/// <summary>The curves a designer would draw: a linear 0 to 1 curve, where the code builds none.</summary>
	static void Design(object target, int depth) {
		// Recursion stops past depth 3, so at most four levels are visited: the component and
		// three levels of nested objects.
		if (depth > 3) return;
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			object value = f.GetValue(target);
			// Curves that already have keys are kept. Recursion goes only into non-null public
			// fields whose type is a class marked Serializable and that are not components, so
			// nested props objects get curves but references to other components are not walked.
			if (value is AnimationCurve curve && curve.length == 0) f.SetValue(target, AnimationCurve.Linear(0f, 0f, 1f, 1f));
			else if (value != null && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !(value is Component)) Design(value, depth + 1);
		}
	}

	static Material Mat() {
		return new Material(Shader.Find("Diffuse"));
	}

	static AudioClip[] Clips(string name) {
		// One clip of zero samples, one channel at 44100 Hz, so each sound array has an element
		// but plays nothing.
		return new AudioClip[] { AudioClip.Create(name, 0, 1, 44100, false) };
	}

	/// <summary>
	/// The renderer gets one Diffuse material per slot, then a mesh filter is added, and T goes on
	/// last, onto an object that already has both.
	/// </summary>
	static T Renderable<T>(GameObject go, int materials = 1) where T : Component {
		MeshRenderer r = Add<MeshRenderer>(go);
		Material[] m = new Material[materials];
		for (int i = 0; i < materials; i++) m[i] = Mat();
		r.sharedMaterials = m;
		Add<MeshFilter>(go);
		return Add<T>(go);
	}

	/// <summary>Gives a panel its elements: a child object for each text, image, mesh, button and object field left empty.</summary>
	public static T Panel<T>(string name, Transform parent) where T : Component {
		T panel = Add<T>(Obj(name, parent));
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			// A field that is already set, by its own initialiser or by Design, keeps its value.
			if (f.GetValue(panel) != null) continue;
			GameObject go = Obj(f.Name, panel.transform);
			object element = null;
			if (f.FieldType == typeof(GUITextObject)) {
				// The text shows the field's name, as the scene comment says of editor-typed
				// texts.
				Add<TextMesh>(go).text = f.Name;
				element = Add<GUITextObject>(go);
			} else if (f.FieldType == typeof(GUIImageObject)) {
				element = Renderable<GUIImageObject>(go);
			} else if (f.FieldType == typeof(GUIMeshObject)) {
				element = Renderable<GUIMeshObject>(go);
			} else if (f.FieldType == typeof(GUIButtonObject)) {
				// Sized 2 by 1 at size 5 and scaled like the positions. With GUISize about 8.73,
				// the factor is about 1.746 and the box is about 3.49 by 1.75.
				Add<BoxCollider>(go).size = new Vector3(2f, 1f, 0.1f) * (GUISize / 5f);
				element = Renderable<GUIButtonObject>(go);
			} else if (f.FieldType == typeof(GameObject)) {
				element = go;
			} else {
				// Fields of any other type get no element. Their child is removed at once, so the
				// panel keeps no empty children.
				UnityEngine.Object.DestroyImmediate(go);
				continue;
			}
			// The position is looked up by field name, or is the centre at z 1, then scaled with z
			// included. For example, rightButton (7, -4, 1) ends near (12.2, -7.0, 1.75).
			go.transform.localPosition = (ButtonPositions.TryGetValue(f.Name, out Vector3 at) ? at : new Vector3(0f, 0f, 1f)) * (GUISize / 5f);
			f.SetValue(panel, element);
		}
		return panel;
	}

	/// <summary>
	/// The mode's display index is the only title-screen property set here; Title Screen gets -1,
	/// and the playable modes get 0 to 8 in build order.
	/// </summary>
	static T Mode<T>(string saveKey, Transform parent, int displayIndex) where T : GameMode {
		T mode = Add<T>(Obj(saveKey, parent));
		mode.name = saveKey;
		mode.titleScreenProps.displayIndex = displayIndex;
		return mode;
	}

	static void Build(Settings settings) {
		// Controllers, in the order their Awake and Start need each other.
		GameObject main = Obj("Main");
		PlayerPrefController prefs = Add<PlayerPrefController>(main);
		prefs.scoreboardURL = settings.scoreboard;
		Add<InputController>(main);
		Add<TimeController>(main);
		Add<AudioController>(main);
		SoundController sound = Add<SoundController>(main);
		sound.defaultRotateLeftSounds = Clips("rotate left");
		sound.defaultRotateRightSounds = Clips("rotate right");
		Add<AchievementManager>(main);
		Add<FPSCounter>(main);
		GameController game = Add<GameController>(main);
		MainController mainController = Add<MainController>(main);
		mainController.gameController = game;
		GameBoyEffectController gameBoy = Add<GameBoyEffectController>(main);
		// The GIF creator is always present; only its enabled flag follows the --gif option.
		Add<GIFCreator>(main).enabled = settings.gif;
		mainController.pauseController = Add<PauseController>(Obj("Pause"));

		// Cameras and the effects on them.
		GameObject cameraObject = Obj("Main Camera");
		// The tag makes this the camera that Camera.main returns.
		cameraObject.tag = "MainCamera";
		Add<Camera>(cameraObject);
		Add<AudioListener>(cameraObject);
		CameraController cameraController = Add<CameraController>(cameraObject);
		cameraController.bloomController = Add<BloomController>(cameraObject);
		cameraController.bloomController.bloom = Add<Bloom>(cameraObject);
		cameraController.blurController = Add<BlurController>(cameraObject);
		cameraController.blurController.depthOfField = Add<DepthOfFieldScatter>(cameraObject);
		// Single-element arrays: one colour correction and one pixelizer, both on the main camera.
		gameBoy.colorEffects = new ColorCorrectionCurves[] { Add<ColorCorrectionCurves>(cameraObject) };
		gameBoy.pixelizeEffects = new SimplePixelizer[] { Add<SimplePixelizer>(cameraObject) };
		cameraController.dollyZoomTarget = Obj("Dolly Zoom Target").transform;
		game.cameraController = cameraController;

		GameObject guiCameraObject = Obj("GUICamera");
		Camera guiCamera = Add<Camera>(guiCameraObject);
		guiCamera.orthographic = true;
		guiCamera.orthographicSize = GUISize;
		Add<ButtonController>(guiCameraObject);

		// The world: path, shape, tunnel, gates, player.
		game.pathController = Add<PathController>(Obj("Path"));
		game.shapeController = Add<ShapeController>(Obj("Shape"));
		// The shape list is copied from a freshly built ShapeProps, so it holds that class's
		// defaults.
		game.shapeController.shapeList = new ShapeProps().shapeList;
		GameObject tunnelObject = Obj("Tunnel");
		game.tunnel = Add<Tunnel>(tunnelObject);
		// The game and the tunnel share one TunnelRenderer, which has two material slots.
		game.tunnelRenderer = game.tunnel.tunnelRenderer = Renderable<TunnelRenderer>(tunnelObject, 2);
		TunnelVisuals visuals = game.tunnelVisuals = game.tunnel.tunnelVisuals = Add<TunnelVisuals>(tunnelObject);
		visuals.lineMaterial.materialID = 1;
		GameObject analyser = Obj("Audio Analyser");
		visuals.audioAnalyser = Add<AudioAnalyser>(analyser);
		visuals.audioAnalyser.sound = Clips("soundtrack")[0];
		GameObject cap = Obj("Tunnel Cap");
		visuals.tunnelCapPrefab = Renderable<PathPolyFace>(cap);
		EngineLoop.MakePrefab(cap);
		GameObject capCollider = Obj("Tunnel Cap Collider");
		Add<MeshFilter>(capCollider);
		// The cap collider gets a mesh filter but no renderer.
		visuals.tunnelCapCollider = Add<TunnelCapCollider>(capCollider);

		GameObject gates = Obj("Gates");
		GateController gateController = game.gateController = Add<GateController>(gates);
		gateController.enemyGatePrefab = Gate<EnemyGate>("Enemy Gate");
		gateController.boostGatePrefab = Gate<BoostGate>("Boost Gate");

		GameObject playerObject = Obj("Player");
		Player player = game.player = Add<Player>(playerObject);
		// A kinematic rigidbody lets the sphere take part in trigger events without being moved by
		// physics.
		Add<SphereCollider>(playerObject).radius = 0.5f;
		Add<Rigidbody>(playerObject).isKinematic = true;
		player.deathSounds = Clips("death");
		player.shapeChangeSounds = Clips("shape change");
		GameObject line = Obj("Path Line", playerObject.transform);
		Add<LineRenderer>(line).sharedMaterial = Mat();
		player.pathLine = Add<PlayerPathLine>(line);
		player.pathLine.enabled = false;
		// Speed lines are a child of the main camera and carry their own camera.
		GameObject speedLinesObject = Obj("Speed Lines", cameraObject.transform);
		Add<ParticleSystem>(speedLinesObject);
		player.speedLines = Add<SpeedLines>(speedLinesObject);
		player.speedLines.cam = Add<Camera>(speedLinesObject);
		player.speedLines.particleMaterial = Mat();

		// The game modes: the object names are the save keys.
		GameObject modes = Obj("Game Modes");
		GameModeController modeController = game.gameModeController = Add<GameModeController>(modes);
		TitleScreenMode title = modeController.titleScreen = Mode<TitleScreenMode>("Title Screen", modes.transform, -1);
		title.titleScreenProps.display = false;
		title.guiBackSounds = Clips("back");
		title.modeSelectEnterSounds = Clips("mode select");
		title.lockedModeEnterSounds = Clips("locked");
		title.modeEnterSounds = Clips("mode enter");
		title.levelStartSounds = Clips("level start");
		GameObject particles = Obj("Locked Particles");
		Add<ParticleSystem>(particles);
		title.lockedParticles = Add<TitleScreenParticles>(particles);
		title.lockedParticles.particleMaterial = Mat();
		Mode<SurvivalMode1>("Survival 1", modes.transform, 0);
		Mode<SurvivalMode2>("Survival 2", modes.transform, 1);
		Mode<SurvivalMode3>("Survival 3", modes.transform, 2);
		Mode<MinimalMode>("Minimal", modes.transform, 3);
		// Only Credits is unlocked here; every other mode keeps its own default.
		Mode<CreditsMode>("Credits", modes.transform, 4).locked = false;
		Mode<MarathonMode>("Marathon", modes.transform, 5);
		Mode<VisualizerMode>("Visualizer", modes.transform, 6);
		Mode<SpeedMode>("Speed", modes.transform, 7);
		TutorialMode tutorial = Mode<TutorialMode>("Tutorial", modes.transform, 8);
		tutorial.titleScreenProps.display = false;
		modeController.tutorialGameMode = tutorial;
		// The mode given must be the name of an object under Game Modes, such as "Survival 2".
		if (settings.mode != null) {
			modeController.overrideStartMode = true;
			modeController.overrideMode = modes.transform.Find(settings.mode).GetComponent<GameMode>();
		}

		// The GUI and its panels.
		GameObject gui = Obj("GUI", guiCameraObject.transform);
		GUIController guiController = game.guiController = Add<GUIController>(gui);
		guiController.guiCamera = guiCamera;
		guiController.titleScreen = Panel<TitleScreenGUI>("Title Screen GUI", gui.transform);
		guiController.modeSelect = Panel<ModeSelectGUI>("Mode Select GUI", gui.transform);
		guiController.credits = Panel<CreditsGUI>("Credits GUI", gui.transform);
		guiController.tutorialMode = Panel<TutorialModeGUI>("Tutorial GUI", gui.transform);
		guiController.survivalMode = Panel<SurvivalModeGUI>("Survival GUI", gui.transform);
		guiController.marathonMode = Panel<MarathonModeGUI>("Marathon GUI", gui.transform);
		guiController.gameOverScreen = Panel<GameOverGUI>("Game Over GUI", gui.transform);
		guiController.vignette = Obj("Vignette", gui.transform);
		// Built like the other panels but not handed to any controller; it lives only in the
		// hierarchy.
		Panel<VirtualRotateButtons>("Virtual Rotate Buttons", gui.transform);
		GameObject crt = Obj("CRT", gui.transform);
		guiController.crtEffectController = Add<CRTEffectController>(crt);
		// The TV effect sits on the GUI camera, while its controller is on the CRT child of the
		// GUI.
		guiController.crtEffectController.crtEffect = Add<TVShader>(guiCameraObject);
		DangerEffects danger = guiController.dangerEffects = Add<DangerEffects>(Obj("Danger Effects", gui.transform));
		danger.bgCamera = cameraController;
		danger.effectsCamera = Add<Camera>(Obj("Effects Camera"));
		// One RGBEffect is shared by the danger effects and the camera controller's chromatic
		// aberration.
		danger.RGBFilter = cameraController.chromaticAbberation = Renderable<RGBEffect>(Obj("RGB Filter", gui.transform));

		PerformanceController performance = Add<PerformanceController>(main);
		performance.qualitySettingFastest = Quality(0);
		performance.qualitySettingFast = Quality(1);
		// Level 2 serves as both the starting quality and the Good setting.
		performance.qualitySetting = performance.qualitySettingGood = Quality(2);
		performance.qualitySettingGreat = Quality(3);
		performance.qualitySettingBest = Quality(4);
	}

	/// <summary>A quality level: each effect one step up from the level below, up to its best.</summary>
	static PerformanceController.QualitySettingProps Quality(int level) {
		// Each effect rises one step per level up to its cap. Level 0 gives tunnel quality 3,
		// length 6 and all effects 0. Level 4 gives 7, 10, bloom 2, blur 3, CRT 1 and aberration
		// 2.
		return new PerformanceController.QualitySettingProps {
			qualitySetting = level, tunnelQuality = 3 + level, tunnelLength = 6 + level,
			enableBloom = (BloomEffectQualitySettings)Mathf.Min(level, 2), enableBlur = (BlurEffectQualitySettings)Mathf.Min(level, 3),
			enableCRTEffect = (CRTEffectQualitySettings)Mathf.Min(level, 1), enableChromaticAbberation = (AbberationEffectQualitySettings)Mathf.Min(level, 2)
		};
	}

	static T Gate<T>(string name) where T : Gate {
		GameObject go = Obj(name);
		go.tag = "Gate";
		MeshRenderer r = Add<MeshRenderer>(go);
		r.sharedMaterials = new Material[] { Mat(), Mat() };
		Add<AudioSource>(go);
		T gate = Add<T>(go);
		// No MeshCollider is added in this method; this reads the one already present once T is
		// added, and makes it a trigger so the player passes through gates.
		go.GetComponent<MeshCollider>().isTrigger = true;
		EngineLoop.MakePrefab(go);
		return gate;
	}
}
