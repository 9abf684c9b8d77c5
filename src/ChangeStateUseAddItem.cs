/*
 * Handles a button press that spends an item on a game state and gives another item. When the
 * watched state holds currtState and the item in hand matches itemForRemoveID, it sets
 * targetState, may remove that item, may set a second state, and then adds itemForAddID. With any
 * other item in hand it can set a fallback state instead.
 */
using UnityEngine;
/*
 используем предмет на state или другое изменение state
 */
public class ChangeStateUseAddItem : AdditionalComponentBasic {
	public GameStates.gameStates actionID; //ID game state
	public int currtState;
	public int targetState;  
	public bool isSavedTragetState=true;
	public Items.gameItems itemForRemoveID;
	public bool needRemoveItemAfterAction;
	public Items.gameItems itemForAddID;
	[Header("Установить игровое состояние, если дейсвие НЕ успешно")]
	public bool needTriggerStateEvent;
	public int targetStateIfNot;
	public bool isSavedTragetStateIfNot=true;
	[Header("Изменить дополнительное игровое состояние")]
	public bool needAdditionalAction;
	public GameStates.gameStates actionIDAdd;
	public int targetStateAdd;
	public bool isSavedTragetStateAdd=true;

	public override void onPressed(){
		if (GameStates.Instance.getGameStateValue((int)actionID)!=currtState) return;
		if (gameObject.GetComponent<Btn2d>().currAddComponent!=null) return;
		
		// The press is claimed before the item check, so a press with the wrong item still blocks
		// any other component on this button that tests currAddComponent.
		gameObject.GetComponent<Btn2d>().currAddComponent=this;
		if (GameStates.Instance.getGameStateValue((int)actionID)==currtState){
			if (InventoryManager.Instance.inHandItemInd==(int)itemForRemoveID){
				GameStates.Instance.setGameStateValue((int)actionID,targetState,isSavedTragetState);
				if (needRemoveItemAfterAction) InventoryManager.Instance.removeItemFromInventory((int)itemForRemoveID);
				if (needAdditionalAction) GameStates.Instance.setGameStateValue((int)actionIDAdd,targetStateAdd,isSavedTragetStateAdd);
				InventoryManager.Instance.addItemToInventory((int)itemForAddID);
			}else {
				if (needTriggerStateEvent){
					GameStates.Instance.setGameStateValue((int)actionID,targetStateIfNot,isSavedTragetStateIfNot);
				}
			}
			
		}
	}
}
