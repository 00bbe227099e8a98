/*
 * Moves the object each frame by translate units per second along its own local axes.
 */
using UnityEngine;

public class Translate : MonoBehaviour 
{
	public Vector3 translate;
	private Transform myTransform;

	void Awake ()
	{
		myTransform = transform;
	}

	void Update () 
	{
		myTransform.Translate ( translate * Time.deltaTime );
	}
}
