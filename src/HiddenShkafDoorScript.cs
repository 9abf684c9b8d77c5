/*
 * Gives each door instance a unique event name, listens for that event while enabled, and toggles
 * the linked cabinet through openCloze.
 */
using UnityEngine;

public class HiddenShkafDoorScript : MonoBehaviour
{
    public HiddenShkafScript shkafScript;

    string myName = "none";

    void OnEnable()
    {
        // The "none" check makes the rename happen once, so re-enabling keeps the same name and
        // the shared counter.
        if (myName == "none")
        {
            myName = transform.name + nameInd;
            transform.name = myName;
            nameInd++;
        }

        EventManager.StartListening(myName, touchMeAction);
    }

    void OnDisable()
    {
        EventManager.StopListening(myName, touchMeAction);
    }

    public static int nameInd = 0;

    public void touchMeAction(string _s, bool isHeroMadeEvent = true)
    {
        shkafScript.openCloze();
    }
}
