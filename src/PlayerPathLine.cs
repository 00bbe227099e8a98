using UnityEngine;

public class PlayerPathLine : PathLine
{
	public float heightFromGround = 1;

	/// <summary>
	/// Adds nothing; the call passes straight through to PathLine.Start.
	/// </summary>
	public override void Start ()
	{
		base.Start();
	}
	
	/// <summary>
	/// Follows the player's distance and skips base.Update, so this line never moves by its own
	/// speed.
	/// </summary>
	public override void Update ()
	{
		distance = Player.inst.distance;
		CreatePathLine();
	}
	
	/// <summary>
	/// Builds the line along the player's target side. The transform is reused as a scratch pose
	/// for each point, and its final state is the last point.
	/// </summary>
	public virtual void CreatePathLine ()
	{
		line.SetVertexCount ( numberOfPoints );

		for ( int i=0 ; i<numberOfPoints ; i++ )
		{
			tmpDistance = length * ( (float) i / (float) ( numberOfPoints - 1 ) ) + distance;
			myTransform.position = PathController.inst.GetPositionAtDist ( tmpDistance );
			myTransform.rotation = PathController.inst.GetRotationAtDist( tmpDistance);
			// Turns around the path axis to the edge angle of the player's target side, then moves
			// out to heightFromGround above the wall.
			myTransform.RotateAround ( PathController.inst.GetPositionAtDist( tmpDistance ), myTransform.forward , -ShapeController.inst.GetShapeEdgeAngleAtDist( tmpDistance, Player.inst.currentTargetSideIndex , true ) );
			myTransform.Translate ( -Vector3.up * ( ShapeController.inst.GetClosestRadiusAtDist ( tmpDistance ) - heightFromGround ) );
			line.SetPosition ( i , myTransform.position );
		}
	}
}
