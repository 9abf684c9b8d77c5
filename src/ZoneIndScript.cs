/*
 * Stores a public zone index, editable in the Inspector, starting at 1.
 */
using UnityEngine;

public class ZoneIndScript : MonoBehaviour
{
    [Header("1 - где появляется   2 - где popint 2")]
    public int currZoneInd = 1;


}
