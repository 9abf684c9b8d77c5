/*
 * Shows the held item. setItemImage swaps in an icon prefab loaded from Resources by item number
 * and tinted with the HUD alpha. setAmount shows or hides the count label.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvInHandScript : MonoBehaviour
{
	public GameObject inHandContainer;
	private GameObject currItemInHandGO;
	private GameObject itemInHandPrefab;

	public GameObject amountTextGO;

	public void setItemImage(int _state)
	{
		// State 0 means an empty hand, and the count label is hidden with it.
		if (_state == 0)
		{
			inHandContainer.SetActive(false);
			amountTextGO.SetActive(false);
		}
		else
		{

			inHandContainer.SetActive(true);
			Destroy(currItemInHandGO);
			itemInHandPrefab = Resources.Load("InventoryItems/item" + _state) as GameObject;

			currItemInHandGO = Instantiate(itemInHandPrefab, inHandContainer.transform);
			currItemInHandGO.transform.localPosition = new Vector3(0f,0f,0f);

			Color _color = currItemInHandGO.GetComponent<Image>().color;

			_color.a = GameSettings.Instance.getAlphaHud();

			currItemInHandGO.GetComponent<Image>().color = _color;
		}
	}

	public void setAmount(int amount)
	{
		// A count of 0 or 1 shows no label; counts of 100 and above show "99+".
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
}
