/*
 * Moves the camera around a target in an orbit: a one-finger drag turns it, a two-finger pinch or
 * the mouse scroll wheel changes its distance, and each frame the actual rotation and distance
 * ease toward the wanted values. Init runs from both Start and OnEnable and takes the camera's
 * current pose and its distance to the target as the starting state. Update then builds the wanted
 * yaw and pitch, clamps them, and eases toward them. Last, it places the camera behind the target
 * along its new facing direction.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour
{

	/// <summary>
	/// Used only to place a created target; Init then overwrites it with the measured distance to
	/// the target.
	/// </summary>
	public float distance = 5f;
	public float maxDistance = 20f;
	public float minDistance = 0.6f;
	public float xSpeed = 200f;
	public float ySpeed = 200f;
	
	public int yMinLimit = -80;
	public int yMaxLimit = 80;
	
	/// <summary>
	/// Scales both the pinch step (times 0.01) and the scroll-wheel step.
	/// </summary>
	public int zoomRate = 40;
	
	public float panSpeed = 0.3f;
	/// <summary>
	/// Multiplied by deltaTime to give the Lerp factor for both rotation and distance; at 60 fps,
	/// 5/60 means about 8% of the remaining gap closes each frame.
	/// </summary>
	public float zoomDampening = 5f;

	public Transform target;
	public Vector3 targetOffset;

	/// <summary>
	/// Accumulated yaw (xDeg) and pitch (yDeg) in degrees; pitch is clamped every frame.
	/// </summary>
	private float xDeg;
	private float yDeg;
	private float currentDistance;
	/// <summary>
	/// Upper bound for pinch zoom-out, fixed at the distance measured by Init.
	/// </summary>
	private float originalDistance;
	private float desiredDistance;
	private Quaternion currentRotation;
	private Quaternion desiredRotation;
	private Quaternion rotation;
	private Vector3 position;

	private float isOrbiting;
	private Touch touch;
	private float lastDist;
	private float curDist;

	void Start() { Init(); }
	/// <summary>
	/// Re-enabling resets all orbit state from wherever the camera is at that moment.
	/// </summary>
	void OnEnable() { Init(); }

	public void Init()
	{
		//If there is no target, create a temporary target at 'distance' from the cameras current viewpoint
		if (!target)
		{
			GameObject go = new GameObject("Cam Target");
			// The target is placed exactly `distance` ahead, so the measurement below returns that
			// same value.
			go.transform.position = transform.position + (transform.forward * distance);
			target = go.transform;
		}

		distance = Vector3.Distance (transform.position, target.position);
		currentDistance = distance;
		desiredDistance = distance;
		originalDistance = distance;

		//be sure to grab the current rotations as starting points.
		position = transform.position;
		rotation = transform.rotation;
		currentRotation = transform.rotation;
		desiredRotation = transform.rotation;
		
		xDeg = transform.eulerAngles.y;
		// DeltaAngle maps eulerAngles.x from 0..360 into -180..180, so 350 becomes -10 and can be
		// clamped against yMinLimit.
		yDeg = Mathf.DeltaAngle(0, transform.eulerAngles.x);
	}
	
	void Update () 
	{
		if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				touch = Input.GetTouch(0);
				// Pixel delta × speed × 0.005; with the default speed of 200, this is 1 degree per
				// pixel dragged.
				xDeg += touch.deltaPosition.x * xSpeed * 0.005f;
				yDeg -= touch.deltaPosition.y * ySpeed * 0.005f;
			}
		}

		if(Input.touchCount > 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				Touch touchOne = Input.GetTouch(0);
				Touch touchTwo = Input.GetTouch(1);
			
				curDist = Vector2.Distance(touchOne.position, touchTwo.position);
				// Previous finger positions are rebuilt by subtracting each delta, so comparing
				// the two spans tells whether the fingers spread apart or moved together.
				lastDist = Vector2.Distance(touchOne.position - touchOne.deltaPosition, touchTwo.position - touchTwo.deltaPosition);
			
				if(curDist > lastDist) //zoom in
				{
					// Step is the gap between the two delta vectors × zoomRate × 0.01; deltas
					// (5,0) and (-5,0) give 10 × 40 × 0.01 = 4 units closer.
					desiredDistance -= Vector2.Distance(touchOne.deltaPosition,touchTwo.deltaPosition)*zoomRate*0.01f;
				}
				else //zoom out
				{
					desiredDistance += Vector2.Distance(touchOne.deltaPosition,touchTwo.deltaPosition)*zoomRate*0.01f;
					// Only pinch zoom-out is capped at the starting distance; the general clamp
					// below still applies minDistance and maxDistance.
					if(originalDistance < desiredDistance)
					{
						desiredDistance = originalDistance;
					}
				}
			}
		}

		yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
		desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
		// The Lerp starts from the camera's real rotation, so anything else that rotates the
		// camera is eased back toward the orbit angles.
		currentRotation = transform.rotation;
		rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
		transform.rotation = rotation;

		//affect the desired Zoom distance if we roll the scrollwheel
		desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate*Mathf.Abs(desiredDistance);
		
		//clamp the zoom min/max
		desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
		//For smoothing of the zoom, lerp distance
		currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);


		//calculate position based on the new currentDistance 
		position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
		// The scroll step above is scaled by the current desired distance, so zooming moves faster
		// when far away. The camera sits currentDistance behind the target along its forward axis,
		// shifted by minus targetOffset.
		transform.position = position;
	}
	
	/// <summary>
	/// Wraps the angle by one turn when it lies beyond ±360 degrees (370 becomes 10), then clamps
	/// it to the range.
	/// </summary>
	private static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp(angle, min, max);
	}
}
