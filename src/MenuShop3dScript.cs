/*
 * Holds the 3D shop items and their container for MenuShopScript.
 */
using UnityEngine;

public class MenuShop3dScript : MonoBehaviour
{
    public GameObject[] listObjGO;
    public GameObject listObjContGO;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
