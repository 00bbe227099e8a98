/*
 * Pins this object, in play and edit mode, to one viewport point of the camera at distance units
 * away, with the point's y measured from the top.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenSpacePosition : MonoBehaviour 
{
	public Camera camera;
	public float distance = 10;
	public Vector2 screenRect = new Vector2 ( 0.5f , 0.5f );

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

	public void SetScreenPosition ( Vector2 newScreenPos )
	{
		// Refits at once instead of waiting for the next Update.
		screenRect = newScreenPos;
		FitBounds();
	}
	
	void FitBounds (  )
	{
		goDepth = transform.localScale.z;
		
		if ( camera.orthographic ) 
		{
			// Viewport y is 1 minus the given y, so (0.5,0.5) is the view center and (0,0) the
			// top-left corner.
			worldTopLeft = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x , ( 1-screenRect.y ) , distance ) );
			worldBottomRight = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x , ( 1-screenRect.y ) , distance ) );
			
			// The viewport result is already in world space. The z is distance plus the camera's z.
			transform.position = new Vector3 ( worldTopLeft.x , worldTopLeft.y , distance + camera.transform.position.z );
		}
		else
		{
			worldTopLeft = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x , ( 1-screenRect.y ) , distance ) );
			worldBottomRight = camera.ViewportToWorldPoint ( new Vector3 ( screenRect.x , ( 1-screenRect.y ) , distance ) );
			
			transform.position = new Vector3 ( worldTopLeft.x , worldTopLeft.y , distance + camera.transform.position.z );
		}
	}
}
