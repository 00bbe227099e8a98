/*
 * Draws a LineRenderer strip through numberOfPoints path positions spread evenly over length units
 * ahead of this object's path distance.
 */
using UnityEngine;

[RequireComponent ( typeof(LineRenderer) )]
public class PathLine : PathSlave
{
	[HideInInspector] public LineRenderer line;
	public int numberOfPoints = 12;

	public float radius;
	public float length = 120;
	[HideInInspector] public float tmpDistance;

	public override void Awake ()
	{
		line = GetComponent<LineRenderer>();
		base.Awake();
	}
	
	public override void Start ()
	{
		base.Update();
	}
	
	public override void Update ()
	{
		CreateLine();
		base.Update();
	}
	
	public virtual void CreateLine ()
	{
		line.SetVertexCount ( numberOfPoints );

		for ( int i=0 ; i<numberOfPoints ; i++ )
		{
			// Point i is length*i/(numberOfPoints-1) ahead: with 12 points and length 120, the
			// ends are at distance and distance+120.
			tmpDistance = length * ( (float) i / (float) ( numberOfPoints - 1 ) );
			line.SetPosition ( i , PathController.inst.GetPositionAtDist ( distance + tmpDistance ) );
		}
	}
}
