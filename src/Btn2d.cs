using UnityEngine;

/// <summary>
/// A pressable world object. A tap triggers the tapped object's name (LocationController2), so
/// this listens on its own object's name; the collider must sit on this object.
/// </summary>
public class Btn2d : MonoBehaviour
{
    // The additional component that claimed the current press, null until one does.
    public AdditionalComponentBasic currAddComponent;

    string myName;

    void OnEnable()
    {
        myName = transform.name;
        EventManager.StartListening(myName, pressedListener);
    }

    void OnDisable()
    {
        EventManager.StopListening(myName, pressedListener);
    }

    /// <summary>
    /// Clears the claim, then offers the press to every additional component of this object in
    /// turn; the first whose state matches claims it and the others stay out.
    /// </summary>
    void pressedListener(string _s, bool isHeroMadeEvent)
    {
        currAddComponent = null;
        AdditionalComponentBasic[] addComponents = GetComponents<AdditionalComponentBasic>();
        for (int i = 0; i < addComponents.Length; i++)
        {
            addComponents[i].onPressed();
        }
    }
}
