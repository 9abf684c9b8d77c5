/*
 * Toggles a hidden cabinet between state 0 and state 1 through the Animator integer intPar.
 * openCloze opens from state 0 and otherwise hands off to clozeShkaf, which closes from state 1
 * and is also called by a trigger. Each change plays a sound, blocks openCloze for 0.5 seconds
 * through a coroutine, and switches triggerHideShkafEnemieGO off when opened and on when closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HiddenShkafScript : MonoBehaviour
{
    int state = 0;
    bool mayPress = true;

    public GameObject navObstacleGO;
    public GameObject triggerHideShkafEnemieGO;

    public void openCloze()
    {
        // mayPress only gates this entry point; while it is false, presses are ignored rather than
        // queued.
        if (mayPress)
        {
            if (state == 0)
            {
                state = 1;
                mayPress = false;

                GetComponent<Animator>().SetInteger("intPar", 1);

                SoundManager.PlaySound(48);

                StartCoroutine(mayPressToTrue());

                triggerHideShkafEnemieGO.SetActive(false);
            }
            else
            {
                clozeShkaf();
            }
        }
    }

    public void clozeShkaf()
    {
        // clozeShkaf checks state but not mayPress, so a trigger call can close the cabinet during
        // the 0.5 second lockout.
        if (state == 1)
        {
            state = 0;
            mayPress = false;

            GetComponent<Animator>().SetInteger("intPar", 2);

            SoundManager.PlaySound(49);

            StartCoroutine(mayPressToTrue());

            triggerHideShkafEnemieGO.SetActive(true);            
        }
    }

    IEnumerator mayPressToTrue()
    {
        yield return new WaitForSeconds(0.5f);
        mayPress = true;
    }

    // Use this for initialization
    void Start()
    {
        triggerHideShkafEnemieGO.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
