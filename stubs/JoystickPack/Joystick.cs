// Stand-in for Joystick Pack's Joystick (on-screen stick): input from the stick's drag, set by the host or a test.
using UnityEngine;

/// <summary>
/// An on-screen stick. Horizontal and Vertical are the stick's offset from its centre in units of
/// its radius, each between -1 and 1 (the offset is kept within the unit circle). There is no
/// pointer in the stand-in: the host or a test moves the stick with Drag.
/// </summary>
public class Joystick : MonoBehaviour
{
    /// <summary>The visible stick (its background), shown and hidden by FixedJoystick.</summary>
    public Transform background;

    protected Vector2 input = Vector2.zero;

    /// <summary>The stick's left-right input, -1 to 1.</summary>
    public float Horizontal
    {
        get { return input.x; }
    }

    /// <summary>The stick's down-up input, -1 to 1.</summary>
    public float Vertical
    {
        get { return input.y; }
    }

    /// <summary>
    /// Holds the stick at this offset from its centre, in units of its radius (a longer offset is
    /// shortened to length 1). Ignored while the stick cannot be touched (see CanBeDragged).
    /// </summary>
    public void Drag(Vector2 offset)
    {
        if (!CanBeDragged())
        {
            return;
        }
        if (offset.magnitude > 1f)
        {
            offset = offset.normalized;
        }
        input = offset;
    }

    /// <summary>A stick can be touched while its object is active in the scene.</summary>
    protected virtual bool CanBeDragged()
    {
        return isActiveAndEnabled;
    }
}
