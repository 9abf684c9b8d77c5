using UnityEngine;

/// <summary>
/// Base of the extra behaviours of a pressable world object (Btn2d). Btn2d calls onPressed on each
/// of them; OnEnable and OnDisable are forwarded to the two hooks.
/// </summary>
public class AdditionalComponentBasic : MonoBehaviour
{
    public virtual void onPressed()
    {
    }

    public virtual void myOnEnable()
    {
    }

    public virtual void myOnDisable()
    {
    }

    void OnEnable()
    {
        myOnEnable();
    }

    void OnDisable()
    {
        myOnDisable();
    }
}
