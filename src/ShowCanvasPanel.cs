/*
 * Shows a canvas panel from a button press while a game state equals currtState, and applies the
 * target state changes only when the panel reports completion. The panel is created once under the
 * location panel container and reactivated on later presses. The completion handler is removed on
 * disable and added back on enable, so it is attached at most once.
 */
using UnityEngine;
/*
 показать панель  
 */
public class ShowCanvasPanel : AdditionalComponentBasic {
	public GameStates.gameStates actionID; //ID game state
	public int currtState;
	public int targetState;  
	public bool isSavedTragetState=true;
	public GameObject panelPrefab;
	private GameObject panelGO;
	private bool hasDelegate;

	[Space, Header("Изменить дополнительное игровое состояние, если дейсвие успешно")]
	public bool needAdditionalAction;
	public GameStates.gameStates actionIDAdd;
	public int targetStateAdd;
	public bool isSavedTragetStateAdd=true;

	public override void onPressed(){
		if (GameStates.Instance.getGameStateValue((int)actionID)!=currtState) return;
		if (gameObject.GetComponent<Btn2d>().currAddComponent!=null) return;
		gameObject.GetComponent<Btn2d>().currAddComponent=this;
		if (GameStates.Instance.getGameStateValue((int)actionID)==currtState){
			if (panelGO==null){
				panelGO=Instantiate(panelPrefab,MenuMain.Instance.LocationPanelCanvasContainer.transform);
				// The prefab must carry a CanvasPanelBasic script. The handler is added once here, and
				// hasDelegate records it so myOnEnable does not add it a second time.
				panelGO.GetComponent<CanvasPanelBasic>().CanvasGameCompleteDelegateFunc+=panelComplete;
				hasDelegate=true;

			}else {
				panelGO.SetActive(true);
			}

		}

	}

	/// <summary>
	/// Called through CanvasGameCompleteDelegateFunc; the press itself changes no state.
	/// </summary>
	void panelComplete(){
		GameStates.Instance.setGameStateValue((int)actionID,targetState,isSavedTragetState);
		if (needAdditionalAction) GameStates.Instance.setGameStateValue((int)actionIDAdd,targetStateAdd,isSavedTragetStateAdd);
	}

	public override void myOnEnable(){
		if (panelGO!=null&&!hasDelegate) {
			panelGO.GetComponent<CanvasPanelBasic>().CanvasGameCompleteDelegateFunc+=panelComplete;
			hasDelegate=true;
		}
	}
	/// <summary>
	/// While this component is disabled, the handler is detached, so a completed panel changes no
	/// state; hasDelegate lets myOnEnable attach it again.
	/// </summary>
	public override void myOnDisable(){
		if (panelGO!=null&&hasDelegate) {
			panelGO.GetComponent<CanvasPanelBasic>().CanvasGameCompleteDelegateFunc-=panelComplete;
			hasDelegate=false;
		}
	}
}
