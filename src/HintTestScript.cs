using UnityEngine;

/// <summary>
/// Removes itself as soon as play starts, so its fields do nothing at run time.
/// </summary>
public class HintTestScript : MonoBehaviour
{


    public string[] childName;
    public Vector3[] childPos;
    public Quaternion[] childRot;


    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject);
    }
}
