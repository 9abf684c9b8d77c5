using UnityEngine;

/// <summary>
/// Destroys itself on start, so the point index only has a use outside play.
/// </summary>
public class MoveCameraToPoint : MonoBehaviour
{
    public int pointIndToMove;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject);

    }


}
