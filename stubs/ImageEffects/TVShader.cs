// Stand-in for the CRT television image effect: a component the game only switches on and off; nothing is rendered.
using UnityEngine;

public class TVShader : MonoBehaviour {}
