/*
 * Drives a guard monitor that shows one camera at a time from cameraGuard and labels it on a
 * TextMeshPro object. listLeft and listRight step a shared index with wrap-around and then call
 * setCamera to switch the cameras. actionPressed forwards a code to the LocationScript1 on
 * currLocationGO for three specific camera indices. Start leaves every camera off, so nothing is
 * shown until one of the list methods runs.
 */
using UnityEngine;
using TMPro;

public class GuardMonitorScript : MonoBehaviour
{
    public Camera[] cameraGuard;
    public GameObject textGO;

    /// <summary>
    /// Index into cameraGuard; both list methods wrap it into 0..Length-1, e.g. with 8 cameras,
    /// left from 0 gives 7 and right from 7 gives 0.
    /// </summary>
    int currCameraInd = 0;

    public GameObject currLocationGO;

    void Start()
    {
        disambeAllCameras();
    }

    public void disambeAllCameras()
    {
        for (int i = 0; i < cameraGuard.Length; i++)
        {
            cameraGuard[i].gameObject.SetActive(false);
            cameraGuard[i].enabled = false;
        }
    }

    public void setCamera()
    {
        for (int i = 0; i < cameraGuard.Length; i++)
        {
            cameraGuard[i].gameObject.SetActive(false);
            cameraGuard[i].enabled = false;
        }

        // Both the GameObject and the Camera component are switched on; the loop above turned
        // every camera off, so only this one renders.
        cameraGuard[currCameraInd].gameObject.SetActive(true);
        cameraGuard[currCameraInd].enabled = true;

        // The label is 1-based, so index 0 reads "camera 1".
        textGO.GetComponent<TextMeshPro>().SetText("camera " + (currCameraInd + 1));
    }

    public void listLeft()
    {
        currCameraInd--;

        if (currCameraInd < 0)
        {
            currCameraInd = cameraGuard.Length - 1;
        }

        setCamera();
    }

    public void listRight()
    {
        currCameraInd++;

        if (currCameraInd > cameraGuard.Length - 1)
        {
            currCameraInd = 0;
        }

        setCamera();
    }

    public void actionPressed()
    {
        Debug.Log("currCameraInd " + currCameraInd);

        // Cameras 6, 4 and 5 map to codes 0, 1 and 2; every other index does nothing.
        if (currCameraInd == 6)
        {
            currLocationGO.GetComponent<LocationScript1>().guardMonitorActionPressed(0);
        }
        else if (currCameraInd == 4)
        {
            currLocationGO.GetComponent<LocationScript1>().guardMonitorActionPressed(1);
        }
        else if (currCameraInd == 5)
        {
            currLocationGO.GetComponent<LocationScript1>().guardMonitorActionPressed(2);
        }
    }

}
