/*
 * Inventory cell view: setState switches between active and inactive visuals, and setAmount shows
 * a stack count. A pointer-down trigger added in Start reports the cell's ind to InventoryManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class cellScript : MonoBehaviour
{

    public GameObject activeState;
    public GameObject notActiveState;
    

     public GameObject amountTextGO;

    public int ind;

    public void setState(int _state)
    {
        // Only 1 selects the active look; any other value shows the inactive one.
        if (_state == 1)
        {
            activeState.SetActive(true);
            notActiveState.SetActive(false);
        }
        else
        {
            activeState.SetActive(false);
            notActiveState.SetActive(true);
        }



    }


    // Start is called before the first frame update
    void Start()
    {

        // The trigger is added at runtime, so the cell prefab needs no EventTrigger set up in
        // advance.
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry pointerDown = new EventTrigger.Entry();
        pointerDown.eventID = EventTriggerType.PointerDown;
        pointerDown.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });

        trigger.triggers.Add(pointerDown);





    }//start

    public void OnPointerDownDelegate(PointerEventData data)
    {
        
        InventoryManager.Instance.itemPrecced(ind);
        SoundManager.PlaySound(77);

    }


    public void setAmount(int amount)
    {
        // Counts below 2 hide the label, 2 to 99 show the number, and 100 or more show "99+"; for
        // example, 150 displays "99+".
        if (amount < 2)
        {
            amountTextGO.SetActive(false);
        }
        else
        {
            amountTextGO.SetActive(true);
            if (amount < 100)
            {
                amountTextGO.GetComponent<Text>().text = amount.ToString();
            }
            else
            {
                amountTextGO.GetComponent<Text>().text = "99+";
            }
        }
    }


    void Update()
    {

    }

}
