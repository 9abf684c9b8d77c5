/*
 * Base for UI panels. On Start a panel stores its GameObject in the static currCanvasPanelGO,
 * hides the up/down controls and runs the myStart hook, and OnEnable/OnDisable forward to their
 * hooks. clozePanel clears the slot, clicks, destroys the panel, resumes the game and restores the
 * controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPanelBasic : MonoBehaviour
{
    /// <summary>
    /// One slot for all panels: each panel's Start overwrites it, so fastDestroy reaches only the
    /// most recently started one.
    /// </summary>
    public static GameObject currCanvasPanelGO = null;
    
    public delegate void CanvasGameComplete();

    public CanvasGameComplete CanvasGameCompleteDelegateFunc;

    // Start is called before the first frame update
    void Start()
    {
        
        currCanvasPanelGO = gameObject;
        InventoryManager.Instance.hideUpDownOnShowCanvasPanel();
        myStart();
    }

    public virtual void myStart()
    {
        
        
    }

    public virtual void myOnEnable()
    {
    }

    public virtual void myOnDisable()
    {
    }
    
    public static void fastDestroy()
    {
        if (currCanvasPanelGO)
        {
            Destroy(currCanvasPanelGO);
        }
    }

    public virtual void clozePanel()
    {
        currCanvasPanelGO = null;
        SoundManager.PlaySound(SoundsIDenum.CLIK);
        Destroy(gameObject);
        InventoryManager.Instance.resumeGame();
        InventoryManager.Instance.showUpDownOnShowCanvasPanel();

        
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
