using UnityEngine;

public class VodoprovodItem : MonoBehaviour {

    public int currState;
    public bool isActive;
    public GameObject activateIndicator;
    public int[][] statePosl = new int[4][];
    private float speed = 600;
    private Quaternion target;



    // Use this for initialization
    void Start () {

    }

    // The pieces' own Start hides the one above, so the first target is set here: the placed rotation.
    void Awake () {
        target = transform.rotation;
    }

    public void rotateItem() {
        // currState cycles 0..3, one entry per statePosl state.
        currState++;
        if (currState > 3) currState = 0;

        // Built from the last target, so a press mid-turn still ends on the 90 degree grid.
        target = target * Quaternion.Euler(0, 0, -90);
    }

    public void rotateItemOnStart()
    {
        currState++;
        if (currState > 3) currState = 0;
        // Snaps at once; target equals the new rotation so Update does not animate.
        transform.Rotate(new Vector3(0, 0, -90));
        target = transform.rotation;

    }

    public void setActivateIndicatorState(bool state) {
        isActive = state;
        activateIndicator.SetActive(isActive);
    }

    // Update is called once per frame
    void Update () {
        // At 600 degrees per second a quarter turn takes 0.15 s.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, target, Time.deltaTime * speed);

    }
}
