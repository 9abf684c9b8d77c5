/*
 * Each state sets two adjacent sides, and each next state moves that pair one index on.
 */
using UnityEngine;

public class VodoprItemScript2 : VodoprovodItem {

    // Use this for initialization
    void Start () {
        statePosl[0] = new int[] { 1, 0, 0, 1 };
        statePosl[1] = new int[] { 1, 1, 0, 0 };
        statePosl[2] = new int[] { 0, 1, 1, 0 };
        statePosl[3] = new int[] { 0, 0, 1, 1 };
    }
}
