using UnityEngine;

public class AddSkullAfterKillEnemie : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void btnPressed() {

        // Adds inventory item 23, then removes the pickup so it can only be collected once.
        InventoryManager.Instance.addItemToInventory((int)Items.gameItems.skull);
        Destroy(this.gameObject);
    }

}
