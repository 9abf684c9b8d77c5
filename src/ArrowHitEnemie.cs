using UnityEngine;

/// <summary>
/// Sits on a hit collider and hands arrow hits to the EnemieScript on mainParent, which must carry
/// one.
/// </summary>
public class ArrowHitEnemie : MonoBehaviour
{

    public GameObject mainParent;
    void Start()
    {
        
    }

    public void hitToMe()
    {
        mainParent.GetComponent<EnemieScript>().hitArrowToEnemie();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
