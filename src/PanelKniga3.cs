/*
 * Plays sound 10 when the panel opens and does nothing else.
 */
using UnityEngine;

public class PanelKniga3 : CanvasPanelBasic
{
    public override void myStart()
    {
        SoundManager.PlaySound(10);
    }

}
