// Stand-in for the colour correction image effect: a component the game only switches on and off; nothing is rendered.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour {}
