/*
 * Pans and pinch-zooms the main orthographic camera while the static isPressed toggle is on.
 * ButtonCamera flips the toggle and resets the size to 8 when turning it off. Update sends
 * two-finger input to Zoom and single-pointer drags to TranslateCamera.
 */
using UnityEngine;

public class TransformCamera : MonoBehaviour
{
	private float distance;
	public static bool isPressed;
	private Vector2 startPoint;
	public static bool transformIs = false;

    public float clampPositionXMin = -10f;
    public float clampPositionXMax = 15f;
    public float clampPositionYMin = -13f;
    public float clampPositionYMax = 50f;
   public void ButtonCamera()
	{
		if (!PanelHelper.isVibrate)
		{
			PanelHelper.VibrateButton35();

		}
		if (isPressed)
		{
			isPressed = false;
			Camera.main.orthographicSize = 8;
		}
		else if (!isPressed)
		{
			isPressed = true;
		}
	}
	void Start()
	{
		isPressed = false;
	}	void Update()
    {
		

		if (isPressed)
			{
			if (isPressed && Input.touchCount == 2)
            {
				Zoom();
			}
			else if(distance != 0)
            {
				// After a pinch ends, one frame only clears the baseline, so the next pinch
				// measures from its own start and panning resumes a frame later.
				distance = 0;
            } else if (isPressed)
            {
				TranslateCamera();
			}
		}
		
	}
	void TranslateCamera()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			startPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} 
		else if (Input.GetMouseButton(0) && !transformIs)
		{
			// The camera moves opposite the drag offset, within the clamp bounds, so the grabbed
			// world point follows the finger.
			float valueX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - startPoint.x;
			float valueY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - startPoint.y;

			Camera.main.transform.position = new Vector3(Mathf.Clamp(Camera.main.transform.position.x - valueX, clampPositionXMin, clampPositionXMax),
				Mathf.Clamp(Camera.main.transform.position.y - valueY, clampPositionYMin, clampPositionYMax),
				Camera.main.transform.position.z);
		}
	}
	void Zoom()
	{
		Vector2 touch0, touch1;
		touch0 = Input.GetTouch(0).position;
		touch1 = Input.GetTouch(1).position; 

		
		if (distance == 0) { 	
		distance = Vector2.Distance(touch0,touch1);
			}
		// Example: fingers spread from 100 to 110 pixels, so the size drops by 10 × deltaTime
		// (zoom in), then is clamped to 5–16.
		float local_distance = Vector2.Distance(touch0, touch1) - distance;
		Camera.main.orthographicSize -= local_distance * Time.deltaTime;
		if (Camera.main.orthographicSize < 5)
        {
			Camera.main.orthographicSize = 5;
		} else if (Camera.main.orthographicSize > 16)
        {
			Camera.main.orthographicSize = 16;
		}
		distance = Vector2.Distance(touch0,touch1);
	}
}
