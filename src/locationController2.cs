/*
 * Turns touches into camera look and tap selection for a location. Update first claims a finger: a
 * touch that begins off UI becomes fingerIdMove, and in hero mode a 3-unit ray from it is stored
 * in InfoLuchDown. While that finger is held, its moves pass through getNewCoord to
 * HeroMoveController, or in balista mode to the ballista and its camera. When it lifts, a tap that
 * stayed close and ended on the same object reaches Proverka. resetNewCoord clears the delta and
 * the tracked finger.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LocationController2 : MonoBehaviour
{
    [SerializeField] private Vector2 NewCoord;

    private GameObject heroFpsCapsuleGO;

    private Camera mainCamera;

    private LayerMask layerMask;

    public RaycastHit InfoLuchDown;
    public RaycastHit InfoLuchUp;

    /// <summary>
    /// True while a tap is still possible: set when the down ray hit something, cleared by a long
    /// drag or on release.
    /// </summary>
    private bool MBdown = false;
    private Vector3 touchDownPos;

    /// <summary>
    /// -1 when no finger is tracked; otherwise the fingerId that owns look input.
    /// </summary>
    public int fingerIdMove = -1;

    private void Awake()
    {
        heroFpsCapsuleGO = GameObject.Find("heroFpsCapsule");
        mainCamera = GameObject.Find("MainCameraHero").GetComponent<Camera>();
    }

    void Start()
    {
        // Every layer except ignoreNavMesh and Ignore Raycast; both tap raycasts use it.
        layerMask = ~(1 << LayerMask.NameToLayer("ignoreNavMesh") |
                      1 << LayerMask.NameToLayer("Ignore Raycast"));
    }

    public void FixedUpdate()
    {
    }

    #region proverkaTach

    /// <summary>
    /// True when the default pointer is over UI, or when the first touch has just begun over UI.
    /// Other touches and later phases are not checked.
    /// </summary>
    public static bool IsPointerOverGameObject()
    {
        // Проверяем тачи мыши
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }

        // проверяем тачи
        if (Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                if (EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
                {
                    return true;
                }
            }
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Scales the frame delta by screenK, divides by 3, caps its length at 30 and applies
    /// sensitivity. Vertical drag becomes negated x and horizontal drag becomes y. Example: delta
    /// (90, 0), screenK 2, sensitivity 1 gives 180/3 = 60, capped to 30, so NewCoord is (0, 30).
    /// </summary>
    private void getNewCoord(Touch _t)
    {
        Vector2 delta = _t.deltaPosition;
        delta = delta * GameSettings.Instance.screenK;
        delta = delta / 3f;
        if (delta.magnitude > 30)
        {
            delta = delta.normalized * 30;
        }

        delta = delta * GameSettings.Instance.getSensitivityControl();

        NewCoord.x = -delta.y;
        NewCoord.y = delta.x;
    }

    public void resetNewCoord()
    {
        NewCoord = new Vector2(0, 0);
        fingerIdMove = -1;
    }

    // Update is called once per frame
    private void Update()
    {
        // The finger is claimed before the mode check. In hero mode the loop stops at the first
        // such touch; in other modes it goes on, so the last off-UI touch that began is kept. The
        // raycast needs the main camera enabled.
        if (fingerIdMove == -1)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    if (t.phase == TouchPhase.Began)
                    {
                        // not over UI?
                        if (!EventSystem.current.IsPointerOverGameObject(t.fingerId))
                        {
                            fingerIdMove = t.fingerId;
                            if (gameObject.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.hero)
                            {
                                if (mainCamera.enabled)
                                {
                                    Ray rayDown = mainCamera.ScreenPointToRay(new Vector3(t.position.x, t.position.y, 0));
                                    // On a miss the out value has a null transform, so no tap
                                    // starts.
                                    Physics.Raycast(rayDown, out InfoLuchDown, 3, layerMask);

                                    if (InfoLuchDown.transform != null)
                                    {
                                        MBdown = true;
                                        touchDownPos = new Vector3(t.position.x, t.position.y, 0);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        // The release pass runs before the move pass. Once released, fingerIdMove is -1, so that
        // finger's moves in the same frame match nothing.
        if (fingerIdMove != -1)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    if (t.phase == TouchPhase.Ended)
                    {
                        if (fingerIdMove == t.fingerId)
                        {
                            // The finger is released in every mode; the tap check runs only in
                            // hero mode with MBdown set.
                            fingerIdMove = -1;
                            if (gameObject.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.hero)
                            {
                                if (MBdown)
                                {
                                    if (mainCamera.enabled)
                                    {
                                        Ray rayUp =
                                            mainCamera.ScreenPointToRay(new Vector3(t.position.x, t.position.y, 0));
                                        Physics.Raycast(rayUp, out InfoLuchUp, 3, layerMask);
                                        // A tap counts only when the up ray hits the same
                                        // transform the down ray hit.
                                        if (InfoLuchDown.transform == InfoLuchUp.transform)
                                        {
                                            Proverka();
                                        }
                                    }

                                    MBdown = false;
                                }

                                break;
                            }
                        }
                    }
                }

                foreach (Touch t in Input.touches)
                {
                    if (t.phase == TouchPhase.Moved)
                    {
                        if (fingerIdMove == t.fingerId)
                        {
                            if (gameObject.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.hero)
                            {
                                // Dragging more than 30/screenK pixels from the start cancels the
                                // tap but still turns the camera; with screenK 2 the limit is 15
                                // pixels.
                                if (MBdown && Vector3.Distance(new Vector3(t.position.x, t.position.y, 0), touchDownPos) >
                                    30f / GameSettings.Instance.screenK)
                                {
                                    MBdown = false;
                                }

                                getNewCoord(t);

                                heroFpsCapsuleGO.GetComponent<HeroMoveController>().rotateCamera(NewCoord);
                                break;
                            }

                            if (gameObject.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.balista)
                            {
                                getNewCoord(t);
                                gameObject.GetComponent<LocationScriptBasic>().balistaRotate(NewCoord);
                                heroFpsCapsuleGO.GetComponent<HeroMoveController>().rotateCameraBalistaMode(NewCoord);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fires an event named after the tapped object, then passes its transform to
    /// LocationScriptBasic.objectPressed.
    /// </summary>
    private void Proverka()
    {
        if (InfoLuchUp.transform != null)
        {
              EventManager.TriggerEvent(InfoLuchUp.transform.name, true);
            gameObject.GetComponent<LocationScriptBasic>().objectPressed(InfoLuchUp.transform);
        }
    }
}
