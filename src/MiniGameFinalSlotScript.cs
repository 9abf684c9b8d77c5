/*
 * Shows one child object, chosen by a 1-based state, and hides the rest, so state must be between
 * 1 and items.Length.
 */
using UnityEngine;

public class MiniGameFinalSlotScript : MonoBehaviour
{

    public GameObject[] items;

    void Start()
    {

    }

    public void setState(int state)
    {
        foreach (GameObject go in items)
        {
            go.SetActive(false);
        }
        items[state - 1].SetActive(true);

    }

    void Update()
    {

    }
}
