/*
 * Plays sound 10 when the panel's myStart runs.
 */
using UnityEngine;

public class PanelWantedScript : CanvasPanelBasic
{
    public GameObject activeFonGO;

    public override void myStart()
    {
        SoundManager.PlaySound(10);
    }
}
