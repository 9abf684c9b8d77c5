// Stand-in for Joystick Pack's FixedJoystick as the project modified it (reset, activate, deactivate, setStickPos).
using UnityEngine;

/// <summary>
/// A stick fixed in place. activate and deactivate show and hide the stick (its background object)
/// and zero the input; a hidden stick cannot be dragged. setStickPos moves the stick.
/// </summary>
public class FixedJoystick : Joystick
{
    bool active = true;

    /// <summary>Returns the stick to its centre (zero input).</summary>
    public void reset()
    {
        input = Vector2.zero;
    }

    /// <summary>Shows the stick and zeroes the input.</summary>
    public void activate()
    {
        active = true;
        input = Vector2.zero;
        if (background != null)
        {
            background.gameObject.SetActive(true);
        }
    }

    /// <summary>Hides the stick and zeroes the input.</summary>
    public void deactivate()
    {
        active = false;
        input = Vector2.zero;
        if (background != null)
        {
            background.gameObject.SetActive(false);
        }
    }

    /// <summary>Moves the stick to this local position (the one the config menu saved).</summary>
    public void setStickPos(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    protected override bool CanBeDragged()
    {
        return active && base.CanBeDragged();
    }
}
