/// <summary>
/// Declares the named option sets the game uses for quality settings, input, game and menu states,
/// shape progression and player placement; apart from Shapes, each member takes its zero-based
/// position as its value.
/// </summary>
public enum AbberationEffectQualitySettings { Off, Cheap, High };
public enum Axis4D { xy, xz, xw, yz, yw, zw };
public enum BloomEffectQualitySettings { Off, Cheap, High };
public enum BlurEffectQualitySettings { Off, Low, Medium, High };
public enum CRTEffectQualitySettings { Off, High };
public enum CameraFOVMode {Static, LinearTime, LinearDistance, LinearSpeed};
public enum CameraStates{Playing};
public enum Components{x,y,z};
public enum ControlTypes{Mouse,Keyboard,XboxLRWindows,XboxLRMac,PS3LR,Touch,XperiaPlay};
public enum DeviceTypes{Mobile,Desktop};
public enum Directions{Left, Right, Up, Down, None};
public enum GUITypes{None,TitleScreen,ModeSelect,TutorialMode,SurvivalMode,SpeedMode,MarathonMode,GameOver};
public enum GameModes{Survival,Marathon,Speed,Visualizer};
public enum GameStates{LogoScreen,TitleScreen,ModeSelectScreen, StartingGameMode, EndingGameMode, Playing, GameOver, Paused};
public enum GateSpawnMode{Enemies,Boosts,EnemiesAndBoosts,None};
public enum PathCommandStates{Straight, Random, RandomZ, SineZ};
public enum PlayerPositionMode { Center, Inside, Outside };
public enum PlayerStates{Stationary,AutoStatic,AutoDrift,AutoPlaying,Tutorial,Playing};
public enum RadiusChangeMode{Linear,LinearReverse,Random,None};
public enum ShapeProgressionMode{Linear,LinearRepeat,Random,Infinite,None}
/// <summary>
/// Unnumbered members count on from Triangle, so Square is 4, Pentagon 5 and Hexagon 6; Octagon is
/// set to 8, so each value equals the shape's number of sides.
/// </summary>
public enum Shapes { Triangle = 3, Square, Pentagon, Hexagon, Octagon = 8 };
public enum ShapeProgressionRequirementMode { Gates, Timer, Distance, InstantOnce, None };
/// <summary>
/// Shares names with GameStates but not values: StartingGameMode is 4 here and 3 there.
/// </summary>
public enum TitleScreenStates{LogoScreen,TitleScreen,ModeSelectScreen, GameModeScreen, StartingGameMode, EnteringGameMode, Credits};
public enum TutorialStates{Inactive,TeachingControls,TeachingGates};
