/*
 * Represents one coin whose two flip flags, vertical and horizontal, are each +1 or -1; the coin
 * is complete only when both are +1. The OnStart methods flip the coin instantly and store that
 * pose as the target. rotateVertikal and rotateHorizontal only negate a flag and set a target 180
 * degrees away, and Update then turns the coin toward that target each frame.
 */
using UnityEngine;

public class RotateMonetScript_Item : MonoBehaviour
{
    Quaternion target;

    /// <summary>
    /// Each flip negates the flag, so two flips on the same axis cancel.
    /// </summary>
    int stateVertical = 1;
    int stateHorisontal = 1;

    /// <summary>
    /// Degrees per second; a 180-degree flip takes about 0.3 s, which fits inside the panel's 0.35
    /// s lock.
    /// </summary>
    float speed = 600f;

    // Use this for initialization
    void Start()
    {
        // A coin the shuffle never flips keeps its placed rotation.
        target = transform.rotation;
    }

    public void rotateVertikalOnStart()
    {
        stateVertical = stateVertical * (-1);
        transform.Rotate(new Vector3(0, 180, 0));

        target = transform.rotation;
    }

    public void rotateHorizontalOnStart()
    {
        stateHorisontal = stateHorisontal * (-1);
        transform.Rotate(new Vector3(180, 0, 0));

        target = transform.rotation;
    }

    public bool isComplete()
    {
        if (stateVertical == 1 && stateHorisontal == 1) return true;
        return false;
    }

    //поворачиваем монету вертикально
    public void rotateVertikal()
    {
        stateVertical = stateVertical * (-1);
        // The target is built from the current angles, so a flip started while the coin is still
        // turning would aim from a mid-turn pose; the panel's 0.35 s lock keeps presses apart.
        target = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + 180, transform.eulerAngles.z);
    }

    public void rotateHorizontal()
    {
        stateHorisontal = stateHorisontal * (-1);
        target = Quaternion.Euler(transform.eulerAngles.x + 180, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    void Update()
    {
        // RotateTowards moves at most deltaTime * 600 degrees per frame and stops exactly at
        // target.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, target, Time.deltaTime * speed);
    }
}
