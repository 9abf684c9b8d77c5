using UnityEngine;

/// <summary>
/// The hero picks the call sound from type: 0 the first, anything else the second, quieter.
/// </summary>
public class CallEnemieTriggerScript : MonoBehaviour
{
    [HeaderAttribute("0 - деревянный пол  1 - плитка")]
    public int type;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
