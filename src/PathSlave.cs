/*
 * Moves an object along the path each frame: acceleration changes speed, speed advances distance,
 * and the transform is placed and turned to match the path there.
 */
using UnityEngine;

public class PathSlave : MonoBehaviour
{
	[HideInInspector] public Transform myTransform;
	public float distance;
	public float speed;
	public float acceleration;

	public float rotation;
	public float rotationalVelocity;
	
	public virtual void Awake ()
	{
		myTransform = transform;
	}

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		UpdateSpeed();
		UpdatePosition();
		UpdateRotation();
	}
	
	public virtual void SetDistance ( float _distance )
	{
		distance = _distance;
	}
	
	public virtual void UpdateSpeed ()
	{
		speed += acceleration * Time.deltaTime;
	}

	public virtual void UpdateRotation ()
	{
		// rotationalVelocity is added per frame, not per second; the sum is applied after
		// resetting to the path rotation, so it acts as an absolute roll.
		rotation += rotationalVelocity;
		myTransform.rotation = PathController.inst.GetRotationAtDist ( distance );
		myTransform.RotateAround ( PathController.inst.GetPositionAtDist ( distance ) , myTransform.forward , rotation );
	}

	public virtual void UpdatePosition ()
	{
		SetDistance ( distance + speed * Time.deltaTime );
		myTransform.position = PathController.inst.GetPositionAtDist ( distance );
	}
}
