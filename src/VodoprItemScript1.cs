/*
 * Four rotation states with opposite sides set; states 0 and 2 match, as do 1 and 3.
 */
using UnityEngine;

public class VodoprItemScript1 : VodoprovodItem {

    // Use this for initialization
    void Start () {

        statePosl[0] = new int[] { 1, 0, 1, 0 };
        statePosl[1] = new int[] { 0, 1, 0, 1 };
        statePosl[2] = new int[] { 1, 0, 1, 0 };
        statePosl[3] = new int[] { 0, 1, 0, 1 };
    }
}
