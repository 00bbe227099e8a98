// Stand-in for the pixelize image effect: a component the game only switches on and off; nothing is rendered.
using UnityEngine;

public class SimplePixelizer : MonoBehaviour {}
