/*
 * Turns and moves its object by relative offsets over several frames. rotateTo and moveTo store a
 * start, a target and a speed, then set a flag. Update steps the transform toward the target using
 * the real time elapsed since the request. Within 0.1 of the target it snaps there, clears the
 * flag and raises CallEndAction, once for each motion that finishes.
 */
using UnityEngine;



public class AllRotateMove : MonoBehaviour {
    public delegate void EndAction();
    public event EndAction CallEndAction;

    // Use this for initialization
    void Start ()
	{
		targetRotation = this.gameObject.transform.rotation;
		targetPosition = this.gameObject.transform.position;
	}


	private Quaternion targetRotation;
	private Vector3 targetPosition;

	private float startTimePos;

	private Vector3 startPosition;

	private float speedRotate = 600;

	private float speedMove = 10;

	private float startTimeRot;
	private Quaternion startRotation;


	private bool needRotate = false;
	private bool needMove = false;


	public void rotateTo(float _x, float _y, float _z, float _speed = 30)
	{
		startTimeRot = Time.realtimeSinceStartup;

		// A request made while a rotation is still running starts from the earlier target, not
		// from the mid-way pose.
		if (needRotate)
		{
			startRotation = targetRotation;
		}
		else
		{
			startRotation = transform.rotation;
		}

		// The offset is added to the current angles, so rotateTo(0, 90, 0) on an object at y=30
		// aims for y=120.
		targetRotation = Quaternion.Euler(transform.eulerAngles.x + _x, transform.eulerAngles.y + _y, transform.eulerAngles.z + _z);
		speedRotate = _speed;
		needRotate = true;

	}

	public void moveTo(float _x, float _y, float _z, float _speed = 10)
	{
		startTimePos = Time.realtimeSinceStartup;

		if (needMove)
		{
			startPosition = targetPosition;
		}
		else
		{
			startPosition = transform.localPosition;
		}

		targetPosition = new Vector3(transform.localPosition.x + _x, transform.localPosition.y + _y, transform.localPosition.z + _z);
		speedMove = _speed;
		needMove = true;

	}






	void Update () {


		if (needRotate)
		{
			

			// The step is capped at elapsed seconds times speed degrees, so at speed 30 a
			// 90-degree turn takes 3 seconds. Real time is used, so Time.timeScale has no effect.
			transform.rotation = Quaternion.RotateTowards(startRotation, targetRotation, (Time.realtimeSinceStartup - startTimeRot) * speedRotate);

			if (Quaternion.Angle(transform.rotation, targetRotation) < 0.1f)
			{
                if (CallEndAction != null)
                {
                    CallEndAction();
                }

                needRotate = false;
				transform.rotation = targetRotation;
			}
			
				
		}


		if (needMove)
		{

			// Lerp clamps t at 1, so at speed 10 any move ends after 0.1 seconds whatever its
			// length.
			transform.localPosition = Vector3.Lerp(startPosition, targetPosition, (Time.realtimeSinceStartup - startTimePos) * speedMove);

			if (Vector3.Distance(transform.localPosition, targetPosition) < 0.1f)
			{
                if (CallEndAction != null)
                {
                    CallEndAction();
                }
                needMove = false;
				transform.localPosition = targetPosition;
			}
				
		}


	}
}
