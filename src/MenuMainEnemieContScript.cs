/*
 * Shows one of three enemy models in the main menu, picked at random, and lets input spin the
 * shown model around its vertical axis. Start saves each model's initial rotation before the first
 * show, so every later show resets that model to the saved pose. currEnInd holds the shown index,
 * with -1 meaning none; rotateMe and showAttackAnim do nothing while it is -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMainEnemieContScript : MonoBehaviour
{
	public GameObject[] enArGO;
	public EnemieMainMenuScript[] enArGoScript;

    private Vector2 newCoord;

    private Quaternion[] startRotAr = new Quaternion[3];

    private int currEnInd = -1;

    private void Start()
    {
        startRotAr[0] = enArGO[0].transform.rotation;
        startRotAr[1] = enArGO[1].transform.rotation;
        startRotAr[2] = enArGO[2].transform.rotation;

        show();
    }

    public void show()
    {
        int id = Random.Range(0, 3);
        if(currEnInd != -1)
        {
            enArGoScript[currEnInd].hide();
        }
        enArGoScript[id].show();
        enArGO[id].transform.rotation = startRotAr[id];
        currEnInd = id;
    }

    public void hide()
    {
        enArGoScript[0].hide();
        enArGoScript[1].hide();
        enArGoScript[2].hide();
        currEnInd = -1;
    }

    public void rotateMe(Vector2 delta)
    {
        if(currEnInd == -1)
        {
            return;
        }

        delta *= GameSettings.Instance.screenK;
        //sensetivity
        delta /= 3;

        // Example: a delta of (90, 0) with screenK 1 becomes (30, 0), which is not over the 30
        // cap. It maps to newCoord (0, -30), so the target yaw is 30 degrees less. Only that yaw
        // reaches the target rotation; its x and z angles are 0.
        if (delta.magnitude > 30)
        {
            delta = delta.normalized * 30;
        }

        delta *= GameSettings.Instance.getSensitivityControl();

        newCoord.x = delta.y;
        newCoord.y = -delta.x;

        Vector2 resultCoord = new Vector2(enArGO[currEnInd].transform.rotation.eulerAngles.x + newCoord.x, enArGO[currEnInd].transform.rotation.eulerAngles.y + newCoord.y);

        enArGO[currEnInd].transform.rotation = Quaternion.Lerp(enArGO[currEnInd].transform.rotation, Quaternion.Euler(0, resultCoord.y, 0), Time.deltaTime * 20);
    }

    public void showAttackAnim()
    {
        if (currEnInd == -1)
        {
            return;
        }
        enArGoScript[currEnInd].playAtaka();
    }

    private void Update()
    {
    }
}
