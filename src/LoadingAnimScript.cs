/*
 * Spins three objects about their z axis between startRotate and stopRotate.
 */
using UnityEngine;





public class LoadingAnimScript : MonoBehaviour
{

	public GameObject rObjGO1, rObjGO2, rObjGO3;
	public float speed1, speed2, speed3;
	

	private bool isRotate;

	void Start ()
	{
		
	}

	public void startRotate()
	{
		isRotate = true;
	}

	public void stopRotate()
	{
		isRotate = false;
	}
	
	void Update ()
	{

		if (!isRotate)
		{
			return;
		}

		// Speeds are degrees added per frame, not per second, so the spin rate follows the frame
		// rate. Speed 2 at 60 fps turns 120 degrees a second.
		Vector3 rot1 = new Vector3(rObjGO1.transform.rotation.eulerAngles.x, rObjGO1.transform.rotation.eulerAngles.y, rObjGO1.transform.rotation.eulerAngles.z + speed1);
		Vector3 rot2 = new Vector3(rObjGO2.transform.rotation.eulerAngles.x, rObjGO2.transform.rotation.eulerAngles.y, rObjGO2.transform.rotation.eulerAngles.z + speed2);
		Vector3 rot3 = new Vector3(rObjGO3.transform.rotation.eulerAngles.x, rObjGO3.transform.rotation.eulerAngles.y, rObjGO3.transform.rotation.eulerAngles.z + speed3);

		rObjGO1.transform.rotation = Quaternion.Euler(rot1);
		rObjGO2.transform.rotation = Quaternion.Euler(rot2);
		rObjGO3.transform.rotation = Quaternion.Euler(rot3);


		

	}


}
