/*
 * Scales and places a plane, in play and edit mode, so it covers screenRect of the camera's view
 * at distance units away. screenRect is given in viewport fractions with y measured from the top,
 * and the x, y, width and height switches pick which parts of position and scale are driven.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenSpacePlane : MonoBehaviour 
{
	public Camera camera;
	public float distance = 10;
	public bool x = true;
	public bool y = true;
	public bool width = true;
	public bool height = true;
	public Rect screenRect = new Rect( 0 , 0 , 1 , 1 );

	private float goDepth;
	
	private Vector3 worldTopLeft;
	private Vector3 worldBottomRight;

	void Awake ()
	{
		if ( camera == null )
		{
			camera = Camera.main;
		}

		FitBounds();
	}
	
	void Update () 
	{
		FitBounds();
	}
	
	public void SetScreenRect ( Rect newScreenRect )
	{
		screenRect = newScreenRect;
		FitBounds();
	}
	
	void FitBounds ()
	{
		goDepth = transform.localScale.z;
		
		// Both branches run the same steps; ViewportToWorldPoint handles the projection type.
		if ( camera.orthographic ) 
		{
			// worldTopLeft is the lower-left corner (viewport y 1-y-height) and worldBottomRight
			// the upper-right (viewport y 1-y); screenRect (0,0,0.5,0.25) covers the left half of
			// the top quarter.
			worldTopLeft = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x , ( 1-screenRect.y ) - screenRect.height , distance ) );
			worldBottomRight = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x + screenRect.width , ( 1-screenRect.y ) - screenRect.height + screenRect.height , distance ) );
			
			// Scale is set before position because the center computed next reads the new scale; z
			// scale keeps the value saved in goDepth.
			transform.localScale = new Vector3 ( width ? ( worldBottomRight.x - worldTopLeft.x ).CeilTo (1) : transform.localScale.x , height ? ( worldBottomRight.y - worldTopLeft.y ).CeilTo (1) : transform.localScale.y , goDepth );
			// The centre is the left or bottom edge plus half the scale; the viewport point is
			// already in world space, so only the camera's z is added to the distance.
			transform.position = new Vector3 ( x ? ( worldTopLeft.x + (transform.localScale.x * 0.5f ) ).FloorTo (1) : transform.position.x , y ? ( worldTopLeft.y + ( transform.localScale.y * 0.5f ) ).FloorTo (1) : transform.position.y , distance ) + new Vector3 ( 0 , 0 , camera.transform.position.z );
		}
		else
		{
			worldTopLeft = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x , ( 1-screenRect.y ) - screenRect.height , distance ) );
			worldBottomRight = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x + screenRect.width , ( 1-screenRect.y ) - screenRect.height + screenRect.height , distance ) );
			
			transform.localScale = new Vector3 ( width ? ( worldBottomRight.x - worldTopLeft.x ).CeilTo (1) : transform.localScale.x , height ? ( worldBottomRight.y - worldTopLeft.y ).CeilTo (1) : transform.localScale.y , goDepth );
			transform.position = new Vector3 ( x ? ( worldTopLeft.x + (transform.localScale.x * 0.5f ) ).FloorTo (1) : transform.position.x , y ? ( worldTopLeft.y + ( transform.localScale.y * 0.5f ) ).FloorTo (1) : transform.position.y , distance ) + new Vector3 ( 0 , 0 , camera.transform.position.z );
		}
	}
}
