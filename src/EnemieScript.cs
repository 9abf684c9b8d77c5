/*
 * Runs one enemy in a Unity scene. After a one-second delay it loads per-difficulty settings from
 * data, then patrols navmesh move points, scans for the hero with raycasts, and hunts and kills
 * him while reacting to doors, traps and scene events. Update is the main loop: it re-paths when
 * the target drifts, picks a new patrol point on arrival, and drives a small state machine over
 * isHuntMode, isHeroLost and blockHeroLostMode. Every target change goes through
 * changeTargetToMove, which defers during pause and paths via calculatePathToTargetPos. Trigger
 * callbacks and EventManager listeners change the same flags, and the kill methods clear isAlive,
 * which Update and the trigger callbacks check before acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System;
using UnityEngine.Analytics;

/// <summary>
/// The inspector or the spawner must set navMeshAgent, animator, enemieHoditBehaviour, audioSorse,
/// data, the move point arrays and enemieStartMovePointGO, because continueStart and Update use
/// them without null checks.
/// </summary>
public class EnemieScript : MonoBehaviour
{
    /// <summary>
    /// Enabled in continueStart. The stakes and platform deaths disable it again, which is why
    /// navMeshChangedListenerNumerator checks enabled before re-pathing.
    /// </summary>
    [SerializeField] private NavMeshAgent navMeshAgent;
    /// <summary>
    /// Holds the target that the last changeTargetToMove call replaced. The zone fallback in
    /// calculatePathToTargetPos overwrites targetToMove without touching this field.
    /// </summary>
    public Transform prevTargetToMove;
    /// <summary>
    /// This is either a move point, the hero, or a call position. Update re-paths when it moves
    /// more than 1 unit, and on arrival it picks a new patrol point unless it is the hero.
    /// </summary>
    public Transform targetToMove;//мы перемещаемся к ней

    [Header("передаются при создании")]
    public Transform[] movePointsEnemie;//точки для перемещения врагов
    /// <summary>
    /// Random patrol picks come from here, but only the chosen point's pointInd is stored, and that
    /// value then indexes movePointsEnemie.
    /// </summary>
    public Transform[] mainMovePointsEnemie;//точки для перемещения при неактивном поведении
    /// <summary>
    /// This is the first target set in continueStart. Entering a trigger tagged
    /// enemieStartMovePoint while instartMode is set ends the start phase.
    /// </summary>
    public Transform enemieStartMovePointGO;// строовая точка

    //описание действий врага
    private bool isHuntMode;//инфо о том что враг охотится
    /// <summary>
    /// Set when a hunting enemy loses sight. While it is true, heroLostCoroutine counts down, and
    /// regaining sight before the end cancels the countdown.
    /// </summary>
    private bool isHeroLost;//вкл режим потери героя
    /// <summary>
    /// Comes from data per difficulty. When false, Update returns before any sighting, hunt or
    /// attack logic.
    /// </summary>
    private bool needAttack;
    /// <summary>
    /// Set by huntHeroInPoint. It is cleared when the enemy crosses doorIndToContinueHunt, on the
    /// next HERO_PASS_THE_DOOR, on hero death, at a closet or safety trigger, and in
    /// doorIsLockFunc.
    /// </summary>
    private bool blockHeroLostMode;//для блокирования режима, где враг каретересничковал, если герой вошел или выбежал из комнаты тоердого

    /// <summary>
    /// Used in continueStart as the index into every per-difficulty array in data, so each array
    /// needs at least diff + 1 entries.
    /// </summary>
    public int diff;//0-лябой, 1-обычный, 2-сложный, 3-застрел
    public EnemieData data;

    public GameSettings.GameStateEnemieType type;

    /// <summary>
    /// Maximum navmesh path length, summed by PathLength, over which a call can pull this enemy.
    /// </summary>
    private float disiToCallEnemie;
    /// <summary>
    /// Chance in 0..1, compared against Random.value, that an in-range call is followed.
    /// </summary>
    private float propToCallEnemie;
    /// <summary>
    /// The same shifted point is also the origin of the flattened direction used in the forward
    /// angle test.
    /// </summary>
    public Vector3 offset;//если не 0, смещение луча скана дальности от центра врага

    /// <summary>
    /// While true, Update returns before RayToScan, so the enemy cannot spot the hero on its way to
    /// the start point.
    /// </summary>
    private bool instartMode = true;//вкл тогда когда start
    /// <summary>
    /// Starts at -1 and is reset to -1 when a hunt starts, so the next random pick may land on any
    /// main point.
    /// </summary>
    private int currMovePointTargetInd = -1;//int ind target enemieMovePoint
    /// <summary>
    /// The defaults from here to distanceBackward are overwritten in continueStart from data before
    /// Update does anything.
    /// </summary>
    private float distanceToAttack = 2;//ближняя атака за сколько метров
    private float speedWalk = 1;//скорость бега при патрул
    private float speedHunt = 2.5f;//скорость бега при охоте за врагом
    public float damage = 1;// инфо о урроне который наносит враг герою
    public string targetTag = "hero";//тег того, что ищет враг
    private int distanceForward = 30;//радиус обнаружения спереди
    private int distanceBackward = 3;//радиус обнаружения сзади

    /// <summary>
    /// RayToScan tests only angleForward. Detection behind the enemy uses distanceBackward with no
    /// angle test.
    /// </summary>
    private float angleForward=30;//угол обнаружения спереди от центра
    private float angleBackward=150;//угол обнаружения сзади, от центра

    private float distToStep = 2.5f;//дистанция для воспроизведения шага
    private bool isAlive=true;//вкл для исключения выполнения кода после смерти
    
    public float goSpeedBasic = 1f;//базовая скорость, по котрой был настроен анимационный бег врага
    public float runSpeedBasic = 1f;//базовая скорость бега

    /// <summary>
    /// Looked up once by tag in continueStart. An object tagged targetTag must exist then, and it
    /// also needs HeroScript and ZoneIndScript because later code reads both from it.
    /// </summary>
    Transform targetHero;//цель - герой
    /// <summary>
    /// Holds every layer except four, and is built in continueStart. Raycasts pass through objects
    /// on the excluded layers.
    /// </summary>
    LayerMask layerMask;//исключения для маски
    /// <summary>
    /// Written by pauseFunc as the remaining countdown and read by resumeFunc to restart
    /// heroLostNumerator with that remainder.
    /// </summary>
    private float timeRemainingHeroLost = 2;//если пауза осталось времени штоб враг перестал охотится
    /// <summary>
    /// The first ENEMIE_FINISH_INSTANTIATE only clears this flag. After that, START and FINISH
    /// pause and resume this enemy.
    /// </summary>
    private bool isInstantiateEnemie = true;//вкл по умолчанию, для яисключения вызова пауза при создании врага

    public AudioSource audioSorse;
    public AudioClip doorIsLockWoodAudioClip;
    public AudioClip doorIsLockMetalAudioClip;
    public AudioClip openDoorWoodAudioClip;
    public AudioClip openDoorMetalAudioClip;
    public AudioClip startHuntAudioClip;
    public AudioClip attackHeroAudioClip;
    public AudioClip enemieDeadAudioClip;
    public AudioClip enemieUpalSkolyevAudioClip;
    public AudioClip skripDerevoAudioClip;
    public AudioClip skripPlitkaAudioClip;
    public AudioClip  destroyDoor;

    private Vector3 lastStepPos;

    /// <summary>
    /// Set at the end of continueStart. Update and the navmesh-change coroutine do nothing before
    /// it, since targetToMove and targetHero are still unset.
    /// </summary>
    private bool completeDelayOnStart = false;

    /// <summary>
    /// Found by name in Start. It must carry LocationScriptBasic, which Update, the triggers and
    /// the death coroutine read.
    /// </summary>
    private GameObject currLocationGO;

    public Animator animator;
    public EnemiHoditBasicScript enemieHoditBehaviour;

    /// <summary>
    /// Tells changeTargetToMove whether an idle wait is running and so must be stopped. It is
    /// cleared when the wait ends or is stopped.
    /// </summary>
    private bool inGotoRandomMainPointCoroutine;
    private Coroutine gotoRandomMainPointCoroutine;

    //vars for enemie can decide to stop on pointInd, better then default behevour ant time to decide.
    private bool isHeroRayHit;
    private int isHeroRayInc = 0;

    /// <summary>
    /// Maps a zone index to a pointInd. It is used when no valid path reaches a target in another
    /// zone.
    /// </summary>
    public int[] pointIndZone;

    /// <summary>
    /// Target position at the last path calculation. Update compares it with the current position
    /// to decide whether to re-path.
    /// </summary>
    private Vector3 prevTargetPos;
    private Transform newTargetAfterPause;
    /// <summary>
    /// Together with newTargetAfterPause, this keeps only the most recent changeTargetToMove
    /// request made while paused. resumeFunc applies it.
    /// </summary>
    private bool needChangeTargetAfterPause = false;
    private float prevCalcPathTime;
    /// <summary>
    /// True from the attack until afterKillHero ends. It makes heroIsDead ignore the hero-death
    /// event for the enemy that did the killing.
    /// </summary>
    private bool iKillHero;

    private Coroutine heroLostCoroutine;//короутина поиска героя, запускается при его потере
    private float timeHuntAfterLost;//сколько охотится враг за потерянным героем
    private float timeStartHeroLost;//поазывает начало потери героя, для коорректной работы паузы

    /// <summary>
    /// Makes one pass through a DoorC trigger count once. OnTriggerExit clears it when any DoorC is
    /// left.
    /// </summary>
    private bool inTrigC;

    private bool isPauseEnemie = false;

    /// <summary>
    /// Counts entries into a closed destroyable door's centre trigger from its destroy side. It is
    /// reset when the door breaks or when the enemy crosses any door.
    /// </summary>
    private int blockedDoorTryOpenCounter = 0;
    /// <summary>
    /// Taken from the side trigger (L or R) entered last. doorIsLockFunc sends the enemy to this
    /// pointInd when a door turns it back.
    /// </summary>
    private int pointIndToGoIfDoorIsLock;
    private int doorIndToContinueHunt;
    /// <summary>
    /// passDoorInd and passDoorDirection record the door whose side trigger was entered last and
    /// which side it was: 1 for L, 2 for R. A crossing flips the direction.
    /// </summary>
    private int passDoorInd;
    private int passDoorDirection;
    private int blockedDoorInd=-1;//если -1, то нет двери, через которую не может пройти 
    private int tryOpenDoorToDestroyCount = 10;//количество попыток открыть дверь для ее срамаывания

    public BoxCollider colMain;
    public Collider colArrow;

    public GameObject transparentDeadPrefab;
    private GameObject transparentDeadGO;

    // Use this for initialization
    void Start()
    {
        currLocationGO = GameObject.Find("Location");
        // Setup runs one second later in continueStart. Until then completeDelayOnStart is false
        // and Update returns at once.
        StartCoroutine(continueStart());
    }

    IEnumerator continueStart()
    {
        yield return new WaitForSeconds(1f);
        // The difficulty of the starting save slot selects one entry from each data array below.
        diff = MenuMain.Instance.sloteOnStartGame.difficulty;
        type = data.type;
        distanceToAttack = data.distanceToAttack[diff];
        needAttack = data.needAttack[diff];
        speedWalk = data.speedWalk[diff];
        speedHunt = data.speedHunt[diff];
        timeHuntAfterLost = data.timeHuntAfterLost[diff];
        tryOpenDoorToDestroyCount = data.tryOpenDoorToDestroyCount[diff];
        distanceForward = data.distanceForward[diff];
        distanceBackward = data.distanceBackward[diff];
        angleForward = data.angleForward[diff];
        // This is the complement of angleForward. For example, angleForward 30 gives angleBackward
        // 150.
        angleBackward = 180f - angleForward;
        disiToCallEnemie = data.disiToCallEnemie[diff];
        propToCallEnemie = data.propToCallEnemie[diff];

        // The agent is enabled only now, so it does not move before the settings are loaded.
        navMeshAgent.enabled = true;
        lastStepPos = gameObject.transform.position;
        // The mask is the bitwise complement of the four layer bits, so Physics.Raycast ignores
        // those layers and hits everything else.
        layerMask = ~((1 << LayerMask.NameToLayer("ignoreNavMesh")) | (1 << LayerMask.NameToLayer("Ignore Raycast")) | (1 << LayerMask.NameToLayer("enemieBody"))
            | (1 << LayerMask.NameToLayer("hitEnemie")));
        targetHero = GameObject.FindGameObjectWithTag(targetTag).transform;
        // The enemy starts walking at speedWalk with the walk animation toward the start point. It
        // begins patrolling once it reaches that point's trigger.
        navMeshAgent.speed = speedWalk;
        animator.SetInteger("intPar", 2);
        enemieHoditBehaviour.setGo();//скрипт замены полигонов при беге
        changeTargetToMove(enemieStartMovePointGO);

        completeDelayOnStart = true;

        // Every enemy scales its animation speed (no enemy type is basic). For example, speedWalk 2
        // with goSpeedBasic 1 plays the walk at 2x.
        animator.SetFloat("multGo",speedWalk/ goSpeedBasic);
        animator.SetFloat("multRun",speedHunt/ runSpeedBasic);

        prevCalcPathTime = Time.time;
    }

    void stepPlay()
    {
    }



    /// <summary>
    /// выбор случайной главной точки при блуждании врага
    /// </summary>
    void gotoRandomMainPoint(float timeToWait=2)
    {
        if (!isAlive)//если враг мртв то не идем дальше и  выходим
        {
            return;
        }

        // The enemy idles for timeToWait seconds: speed drops to 0.01 here, and
        // gotoRandomMainPointNumerator restores speedWalk later. The path to the new target is
        // already set meanwhile.
        navMeshAgent.speed = 0.01f;
        animator.SetInteger("intPar", 1);
        enemieHoditBehaviour.setStay();//скрипт замены полигонов при отдыхе

        // If the point just reached is a main enemieMovePoint with a neighbour, the enemy
        // continues to that neighbour. In every other case it goes to a random main point that
        // differs from the current one.
        if (targetToMove.gameObject.CompareTag("enemieMovePoint"))
        {
            enemieMovePoint sc = targetToMove.gameObject.GetComponent<enemieMovePoint>();
            if (sc.IsMainPoint)//если текущая точка главная
            {
                int nearInd = sc.getNearMovePoint();
                if (nearInd == -1)//если нет возможных точек продолжения
                {
                    // getCurrMovePointTargetInd stores a pointInd in currMovePointTargetInd, and
                    // that value then indexes movePointsEnemie.
                    getCurrMovePointTargetInd();
                    changeTargetToMove(movePointsEnemie[currMovePointTargetInd]);
                }
                else//есть возможная точка продолжения, идем по ней
                {
                    Debug.Log("#####gotoNearPoint " + type + " " + nearInd + " " + targetToMove);
                    changeTargetToMove(movePointsEnemie[nearInd]);
                }
            }
            else
            {
                getCurrMovePointTargetInd();
                changeTargetToMove(movePointsEnemie[currMovePointTargetInd]);
            }
        }
        else
        {
            getCurrMovePointTargetInd();
            changeTargetToMove(movePointsEnemie[currMovePointTargetInd]);
        }

        // Set after changeTargetToMove above, so that call cannot stop the wait started here. A
        // later target change during the wait does stop it.
        inGotoRandomMainPointCoroutine = true;
        gotoRandomMainPointCoroutine = StartCoroutine(gotoRandomMainPointNumerator(timeToWait));
    }

    IEnumerator gotoRandomMainPointNumerator(float timeToWait = 3)
    {
        yield return new WaitForSeconds(timeToWait);

        // Only a wait that changeTargetToMove has not cut short restores walking speed and
        // animation.
        if (inGotoRandomMainPointCoroutine)
        {
            inGotoRandomMainPointCoroutine = false;
            if (isAlive)
            {
                navMeshAgent.speed = speedWalk;
                animator.SetInteger("intPar", 2);
                enemieHoditBehaviour.setGo();//скрипт замены полигонов при беге
            }
        }

    }

    /// <summary>
    /// возвращает случайное число, отличное от currMovePointTargetInd
    /// </summary>
    void getCurrMovePointTargetInd()
    {
        // Range with int bounds excludes the upper bound. A draw whose pointInd equals the current
        // one retries by recursion. Example: main points with pointInd 4, 7 and 9 and a current
        // value of 7: drawing 7 retries, and drawing 4 or 9 is stored.
        int ind = UnityEngine.Random.Range(0, mainMovePointsEnemie.Length);
        if (mainMovePointsEnemie[ind].GetComponent<enemieMovePoint>().pointInd == currMovePointTargetInd)
        {
            getCurrMovePointTargetInd();
        }
        else
        {
            currMovePointTargetInd = mainMovePointsEnemie[ind].GetComponent<enemieMovePoint>().pointInd;
        }
    }

    //возвращает -1 если нет урона, иначе расстояние
    float GetRaycast(Vector3 pos,float dist)
    {
        // Casts two rays toward the hero, one at his pivot and one 1 unit higher. It returns the
        // distance of the last ray whose first hit is the hero, or -1 if neither ray hits him. The
        // Debug lines only draw in the editor.
        float resT = -1f;
        RaycastHit hit = new RaycastHit();
        Vector3 pointToLook = targetHero.position;
        Vector3 direction = (pointToLook - pos).normalized;
        if (Physics.Raycast(pos, direction, out hit, dist, layerMask))
        {

            if (hit.transform == targetHero)
            {
                resT = hit.distance;
                Debug.DrawLine(pos, hit.point, Color.green);
            }
            else
            {
                Debug.DrawLine(pos, hit.point, Color.blue);
            }
        }
        else
        {
            Debug.DrawRay(pos, direction * dist, Color.red);
        }
        // The raised second ray can clear a low obstacle that blocks the first one. If both rays
        // reach the hero, this ray's distance is the one returned.
        pointToLook = new Vector3(pointToLook.x, pointToLook.y + 1f, pointToLook.z);
        direction = (pointToLook - pos).normalized;
        if (Physics.Raycast(pos, direction, out hit, dist, layerMask))
        {

            if (hit.transform == targetHero)
            {
                resT = hit.distance;
                Debug.DrawLine(pos, hit.point, Color.green);
            }
            else
            {
                Debug.DrawLine(pos, hit.point, Color.blue);
            }
        }
        else
        {
            Debug.DrawRay(pos, direction * dist, Color.red);
        }
        return resT;
    }

    void RayToScan()
    {
        Vector3 enemiePoint = transform.position + offset;
        // Adding 1 lets the ray reach the hero. Range limits are applied afterwards from the
        // returned distance.
        float dist = Vector3.Distance(enemiePoint, targetHero.position) + 1;

        float heroDistance = GetRaycast(enemiePoint, dist);
        if (heroDistance >= 0)//нашло - считаем дистанцию и угол
        {
            // Inside distanceBackward the hero counts as seen in any direction. Example:
            // distanceBackward 3 and the hero 2 units behind gives a sighting.
            if (heroDistance < distanceBackward)//если герой близко сзади - видим его
            {
                isHeroRayHit = true;
                return;
            }
            if (heroDistance <= distanceForward)//если на расст. обзора
            {

                Vector3 targetDir = targetHero.position - enemiePoint;
                // Dropping y keeps height differences out of the angle. Example: angleForward 30,
                // hero 20 units away at 40 degrees off forward: not seen, so the code falls
                // through to false.
                targetDir = new Vector3(targetDir.x, 0, targetDir.z);

                float angle = Vector3.Angle(targetDir, transform.forward);
                if (angle <= angleForward)
                {
                    isHeroRayHit = true;
                    return;
                }
            }
        }

        isHeroRayHit = false;
    }


    void isSeeHeroNow()
    {
    }

    void changeTargetToMove(Transform newTarget)
    {
        // While paused, only the request is stored, and a newer request replaces an older one.
        // resumeFunc calls this method again with it.
        if (isPauseEnemie)
        {
            needChangeTargetAfterPause = true;
            newTargetAfterPause = newTarget;

            return;
        }

        prevTargetToMove = targetToMove;
        targetToMove = newTarget;

        // Resetting the reference position stops Update from re-pathing at once for a target that
        // has only just been set.
        prevTargetPos = targetToMove.position;
        // Update's arrival test adds 0.3 to this distance. That gives 1.8 for the hero and 0.8 for
        // a point.
        if (targetToMove == targetHero)
        {
            navMeshAgent.stoppingDistance = 1.5f;
        }
        else
        {
            navMeshAgent.stoppingDistance = 0.5f;
        }
        calculatePathToTargetPos();

        // A new target ends any idle wait from gotoRandomMainPoint. Speed is left as it is, so
        // callers set it themselves.
        if (inGotoRandomMainPointCoroutine)
        {
            inGotoRandomMainPointCoroutine = false;
            StopCoroutine(gotoRandomMainPointCoroutine);
        }

    }

    void calculatePathToTargetPos()
    {

        // Both the enemy and the target must carry ZoneIndScript. This includes the hero and any
        // call position, because either can become targetToMove.
        int myZone = gameObject.GetComponent<ZoneIndScript>().currZoneInd;
        int nextZone = targetToMove.gameObject.GetComponent<ZoneIndScript>().currZoneInd;
        if (myZone == nextZone)
        {
            // Inside one zone the agent plans the path itself.
            navMeshAgent.SetDestination(targetToMove.position);

            return;
        }
        NavMeshPath path = new NavMeshPath();
        navMeshAgent.CalculatePath(targetToMove.position, path);
        // Complete and partial paths are both accepted. Only an invalid path switches to the
        // zone's fallback point.
        if (path.status != NavMeshPathStatus.PathInvalid)
        {

            navMeshAgent.SetPath(path);
        }
        else
        {
            // The target becomes that zone's entry point. Example: the target is in zone 2 and
            // pointIndZone[2] is 5, so the enemy heads to movePointsEnemie[5] with a tight 0.2
            // stopping distance.
            currMovePointTargetInd = pointIndZone[nextZone];
            targetToMove = movePointsEnemie[currMovePointTargetInd];
            prevTargetPos = targetToMove.position;
            navMeshAgent.stoppingDistance = 0.2f;
            NavMeshPath path0 = new NavMeshPath();
            navMeshAgent.CalculatePath(targetToMove.position, path0);
            navMeshAgent.SetPath(path0);
        }
    }



    private void playHuntMusic()
    {
        LocationScriptBasic.Instance.playHuntMusic();
    }

    private void stopHuntMisic()
    {
        LocationScriptBasic.Instance.stopHuntMisic();
    }



    void Update()
    {
        // The early returns run in this order: dead, setup not finished, paused. Nothing below
        // runs in those cases.
        if (!isAlive)
        {
            return;
        }
        if (!completeDelayOnStart)
        {
            return;
        }
        if (isPauseEnemie)
        {
            return;
        }

        // Re-paths only after the target has moved more than 1 unit since the last path. This
        // covers a moving hero without asking for a path every frame.
        float targetPosDist= Vector3.Distance(prevTargetPos, targetToMove.position);
        if (targetPosDist > 1f)
        {
            prevTargetPos = targetToMove.position;
            calculatePathToTargetPos();
        }


        if (!navMeshAgent.pathPending)//если путь подсчитан
        {
            // Reaching a point or call position starts a one-second idle and a new patrol choice.
            // The hero is left out because reaching him is handled by the attack check below.
            if (navMeshAgent.remainingDistance < (navMeshAgent.stoppingDistance + 0.3))//если цель почти достигнута, иднем дальше
            {

                if (targetToMove != targetHero)
                {
                    gotoRandomMainPoint(1);
                }

            }
        }

        stepPlay();

        if (instartMode)
        {
            return;
        }


        
        // The scan runs before the control mode check, so isHeroRayHit stays current even while
        // the hunt logic is blocked.
        RayToScan();//скан перед распознавоы

        if (currLocationGO.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.disable)//если движение запрещенно отключем
        {
            return;
        }

        if (!needAttack)//если враг не атакует героя
        {
            return;
        }




        // When not hunting, a sighting starts a hunt only if blockHeroLostMode is clear and the
        // hero is still alive.
        if (!isHuntMode)
        {


            
            if (!blockHeroLostMode)//если не заблокирован режи охоты, производим дальнейшие вычисления
            {
                if (isHeroRayHit)
                {

                    if (targetHero.gameObject.GetComponent<HeroScript>().isAlive)
                    {
                        isHuntMode = true;
                        // Reset to -1 so the next patrol pick after the hunt may choose any main
                        // point.
                        currMovePointTargetInd = -1;
                        navMeshAgent.speed = speedHunt;

                        animator.SetInteger("intPar", 3);
                        enemieHoditBehaviour.setRun();//скрипт замены полигонов при беге

                        changeTargetToMove(targetHero);
                        // The volume is read before each clip, and a muted sound setting skips the
                        // clip. The same pattern is used for every sound in this class.
                        audioSorse.volume = SoundManager.GetSoundVolume();
                        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                        {
                            audioSorse.PlayOneShot(startHuntAudioClip);
                        }
                        playHuntMusic();
                    }
                }
            }






        }
        else
        {

            // Losing sight starts the countdown and records its start time, so a pause can work
            // out how much time is left.
            if (!isHeroLost && !isHeroRayHit)//выбегает за ним
            {
                isHeroLost = true;
                timeStartHeroLost = Time.time;
                heroLostCoroutine = StartCoroutine(heroLostNumerator(timeHuntAfterLost));
            }
            // Seeing the hero again before the countdown ends cancels it, and the hunt goes on.
            if (isHeroLost && isHeroRayHit)//не выбегает за ним
            {
                try
                {
                    StopCoroutine(heroLostCoroutine);
                }
                catch(FormatException)
                {
                }
                
                isHeroLost = false;
            }

            // An attack needs a current sighting and a straight-line distance under
            // distanceToAttack. Example: distanceToAttack 2 with the hero visible 1.8 units away
            // triggers it.
            if (isHeroRayHit && Vector3.Distance(transform.position, targetHero.position) < distanceToAttack)
            {

                if (targetHero.gameObject.GetComponent<HeroScript>().isAlive)//герой жив. враг атакует
                {

                    // If the hero is controlling the ballista, control is handed back before he is
                    // killed.
                    if (currLocationGO.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.balista)
                    {
                        InventoryManager.Instance.balistaBackFromControl();
                    }
                    // Set before killHero is called, so heroIsDead returns early for this enemy
                    // until afterKillHero clears the flag.
                    iKillHero = true;
                    animator.SetInteger("intPar", 4);
                    enemieHoditBehaviour.setStop();//скрипт замены полигонов при отдыхе при остановке
                    targetHero.gameObject.GetComponent<HeroScript>().killHero(transform,(int)type);

                    audioSorse.volume = SoundManager.GetSoundVolume();
                    if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                    {
                        audioSorse.PlayOneShot(attackHeroAudioClip);
                    }

                    isHuntMode = false;

                    if (isHeroLost)
                    {
                        try
                        {
                            StopCoroutine(heroLostCoroutine);
                        }
                        catch (FormatException)
                        {
                        }

                        isHeroLost = false;
                    }
                    // The enemy stops and turns to face the hero. afterKillHero returns it to
                    // patrol three seconds later.
                    navMeshAgent.speed = 0f;
                    gameObject.transform.rotation = Quaternion.LookRotation(targetHero.position - gameObject.transform.position);
                    StartCoroutine(afterKillHero());


                }
            }








        }
    }

    IEnumerator afterKillHero()
    {
        yield return new WaitForSeconds(3);


        if (isAlive)
        {
            iKillHero = false;
            // Clearing the stale sighting keeps the next Update from treating the old ray result
            // as current.
            isHeroRayHit = false;
            gotoRandomMainPoint(2);
        }
    }

    public void heroIsDead(string _s, bool isHeroMadeEvent)
    {
        if (iKillHero)//если враг со смертью триггера 
        {
            return;
        }

        // Every enemy other than the one that did the killing drops its hunt and returns to
        // patrol. A dead enemy reaches gotoRandomMainPoint, which returns at once.
        isHuntMode = false;
        if (isHeroLost)
        {
            isHeroLost = false;
            try
            {
                StopCoroutine(heroLostCoroutine);
            }
            catch (FormatException)
            {
            }
        }
        blockHeroLostMode = false;
        gotoRandomMainPoint(2);
    }

    IEnumerator heroLostNumerator(float delayHeroLost)
    {
        // pauseFunc stops this coroutine, and resumeFunc starts a new one with the remaining time.
        // So the wait spans only the time the game was not paused.
        yield return new WaitForSeconds(delayHeroLost);


        // If sight was regained and isHeroLost was cleared, the wait ends without changing
        // anything.
        if (isHeroLost)
        {
            if (isAlive)
            {
                isHuntMode = false;
                stopHuntMisic();
                isHeroLost = false;

                navMeshAgent.speed = 0.01f;
                animator.SetInteger("intPar", 1);
                enemieHoditBehaviour.setStay();//скрипт замены полигонов при отдыхе
                gotoRandomMainPoint(1);
            }

        }
    }

    IEnumerator continueWalkCoroutine()
    {
        yield return new WaitForSeconds(2.5f);
        if(!isHuntMode&&isAlive)
        {
            gotoRandomMainPoint(2);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (!isAlive)
        {
            return;
        }

        // The start point counts only during instartMode, so later passes through it are ignored.
        if ((other.gameObject.CompareTag("enemieStartMovePoint")) && instartMode)//стартовая точка
        {
            instartMode = false;

            gotoRandomMainPoint(2);
        }
        if (other.gameObject.CompareTag("enemieTouchClozeHiddenShkaf"))//если герой закрыт- вкл переход в завершающий
        {
            // A trigger tagged enemieTouchClozeHiddenShkaf ends the hunt: the countdown stops, the
            // door block clears, the enemy resumes patrol and the hunt music stops.
            isHuntMode = false;
            if (isHeroLost)
            {
                isHeroLost = false;
                try
                {
                    StopCoroutine(heroLostCoroutine);
                }
                catch (FormatException)
                {
                }
            }
            blockHeroLostMode = false;
            gotoRandomMainPoint(2);
            stopHuntMisic();
        }

        // The venom type is excluded and keeps hunting inside this zone.
        if ((other.gameObject.CompareTag("dementorShivaToushSafetyZobe")) && !(type == GameSettings.GameStateEnemieType.venom))//если враг в зоне нахождения героя в после спасения от шивы - убигаем
        {
            isHuntMode = false;
            if (isHeroLost)
            {
                isHeroLost = false;
                try
                {
                    StopCoroutine(heroLostCoroutine);
                }
                catch (FormatException)
                {
                }
            }
            blockHeroLostMode = false;
            gotoRandomMainPoint(2);
            stopHuntMisic();
        }


        // A crossing is found from the two side triggers. The first side entered records the door
        // and the side. Entering the other side of the same door completes the crossing. Example:
        // DoorL of door 4 sets passDoorInd 4 and direction 1, then DoorR of door 4 sets direction
        // 2 and applies changeCurrZoneRight.
        if (other.gameObject.CompareTag("DoorL"))
        {
            doorTrigger cdt = other.gameObject.GetComponentInParent<doorTrigger>();
            // Updated on every side entry, including repeated ones, so a turned-back enemy goes to
            // the point of the side it touched last.
            pointIndToGoIfDoorIsLock = cdt.pointIndIfDoorIsLockL;
            if (cdt.doorInd == passDoorInd)
            {
                if (passDoorDirection == 2)
                {
                    passDoorDirection = 1;
                    // Crossing the door chosen by huntHeroInPoint lifts the hunt block and stops
                    // the hunt music.
                    if(doorIndToContinueHunt == cdt.doorInd)
                    {
                        blockHeroLostMode = false;
                        stopHuntMisic();
                    }
                    
                    blockedDoorInd = -1;
                    blockedDoorTryOpenCounter = 0;

                    // -2 means the door keeps the enemy's current zone index.
                    if (cdt.changeCurrZoneLeft != -2)
                    {
                        gameObject.GetComponent<ZoneIndScript>().currZoneInd = cdt.changeCurrZoneLeft;
                    }
                }
            }
            else
            {
                passDoorInd = cdt.doorInd;
                passDoorDirection = 1;
            }

        }
        if (other.gameObject.CompareTag("DoorR"))
        {
            doorTrigger cdt = other.gameObject.GetComponentInParent<doorTrigger>();
            pointIndToGoIfDoorIsLock = cdt.pointIndIfDoorIsLockR;
            if (cdt.doorInd == passDoorInd)
            {
                if (passDoorDirection == 1)
                {
                    passDoorDirection = 2;
                    if (doorIndToContinueHunt == cdt.doorInd)
                    {
                        blockHeroLostMode = false;
                        stopHuntMisic();
                    }
                    blockedDoorInd = -1;
                    blockedDoorTryOpenCounter = 0;

                    if (cdt.changeCurrZoneRight != -2)
                    {
                        gameObject.GetComponent<ZoneIndScript>().currZoneInd = cdt.changeCurrZoneRight;
                    }
                }
            }
            else
            {
                passDoorInd = cdt.doorInd;
                passDoorDirection = 2;
            }

        }

        if (other.gameObject.CompareTag("DoorC"))
        {
            if (inTrigC)
            {
                return;
            }
            inTrigC = true;

            doorTrigger cdt = other.gameObject.GetComponentInParent<doorTrigger>();

            bool enemieCanGo = false;
            // The door state is read through actionID. The enemy passes if the state equals
            // stateEnemieCanGo or stateDoorIsDestroyed.
            if (GameStates.Instance.getGameStateValue((int)cdt.actionID) == cdt.stateEnemieCanGo)
            {
                enemieCanGo = true;
            }

            if (GameStates.Instance.getGameStateValue((int)cdt.actionID) == cdt.stateDoorIsDestroyed)
            {
                enemieCanGo = true;
            }


            if (!enemieCanGo)
            {

                // In an unlockable state the enemy switches the door to stateEnemieCanGo itself
                // and plays the open sound: the metal clip for doorType 1 and the wood clip
                // otherwise.
                if ((GameStates.Instance.getGameStateValue((int)cdt.actionID) == cdt.stateEnemieCanUnlock)
                    || (GameStates.Instance.getGameStateValue((int)cdt.actionID) == cdt.stateEnemieCanUnlock2))//заблокированная дверь, состояние состояние допускающее открывание
                {
                    GameStates.Instance.setGameStateValue((int)cdt.actionID, cdt.stateEnemieCanGo, true, false);

                    audioSorse.volume = SoundManager.GetSoundVolume();
                    if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                    {
                        if (cdt.doorType == 1)
                        {
                            audioSorse.PlayOneShot(openDoorMetalAudioClip);
                        }
                        else
                        { audioSorse.PlayOneShot(openDoorWoodAudioClip); }
                    }
                }
                else if (cdt.stateDoorIsDestroyed == -2)//не планируется уничтожение двери - враг на нее натыкается каждый раз
                {
                    doorIsLockFunc(cdt.doorType);
                }
                else if (passDoorDirection == cdt.destroyDoorSyde)//если дверь не заблокирована и состояние дверей отвечает уничтожению
                {
                    blockedDoorTryOpenCounter++;
                    if (blockedDoorTryOpenCounter == tryOpenDoorToDestroyCount)
                    {
                        GameStates.Instance.setGameStateValue((int)cdt.actionID, cdt.stateDoorIsDestroyed, true, false);
                        audioSorse.volume = SoundManager.GetSoundVolume();
                        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                        {
                            audioSorse.PlayOneShot(destroyDoor);
                        }

                        blockedDoorInd = -1;
                        blockedDoorTryOpenCounter = 0;
                    }
                    else
                    {
                        doorIsLockFunc(cdt.doorType);
                    }
                }
                else//состояние для уничтожения не соотвествует - дверь заблокирована
                {
                    doorIsLockFunc(cdt.doorType);
                }


            }


        }



        // The activation triggers show effects and sounds for every enemy type, as the kill
        // triggers below act on every type.
        if (other.gameObject.CompareTag("fireActivateTag"))//вкл лампу для убийства
        {
            // The activation trigger only shows the effect and plays its sound. The kill comes
            // from the separate kill trigger.
            currLocationGO.GetComponent<LocationScriptBasic>().showKillFireEffect(0.5f);
            other.gameObject.GetComponent<KillActivationTriggerSound>().playActivationSound();
        }

        if (other.gameObject.CompareTag("fireKillTag"))//кил от лампы
        {
            killFireAction();
        }


        if (other.gameObject.CompareTag("kolyaActivateTag"))//колья
        {
            currLocationGO.GetComponent<LocationScriptBasic>().showKillKolyaEffect(0.5f);
            other.gameObject.GetComponent<KillActivationTriggerSound>().playActivationSound();
        }

        if (other.gameObject.CompareTag("kolyaKillTag"))//кил от колья
        {
            killKolyaAction();
        }

        if (other.gameObject.CompareTag("platformaKillTag"))//кил от платформы
        {
            killPlatformaAction();
        }
        if (other.gameObject.CompareTag("callEnemieTrigger"))//засада на врагов
        {
            // This trigger only plays a creak for this enemy: type 0 plays skripDerevoAudioClip
            // and any other type plays skripPlitkaAudioClip. The call itself arrives through
            // CALL_ENEMIE_TYIGGER_ENTER.
            CallEnemieTriggerScript cetc = other.gameObject.GetComponent<CallEnemieTriggerScript>();
            if (cetc.type == 0)
            {
                audioSorse.volume = SoundManager.GetSoundVolume();
                if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                {
                    audioSorse.PlayOneShot(skripDerevoAudioClip);
                }
            }
            else
            {
                audioSorse.volume = SoundManager.GetSoundVolume();
                if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                {
                    audioSorse.PlayOneShot(skripPlitkaAudioClip);
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!isAlive)
        {
            return;
        }
        // Leaving any DoorC re-arms the centre-trigger check for the next door.
        if (other.gameObject.CompareTag("DoorC"))
        {
            inTrigC = false;
        }
    }

    void doorIsLockFunc(int type)
    {
        // The parameter type is the door type and hides the enemy's type field inside this method.
        audioSorse.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
        {
            if (type == 1)
            {
                audioSorse.PlayOneShot(doorIsLockMetalAudioClip);
            }
            else
            { audioSorse.PlayOneShot(doorIsLockWoodAudioClip); }
        }

        // A door that turns the enemy back ends every hunt state: hunting, the lost-hero
        // countdown, the hunt block and the hunt music.
        isHuntMode = false;
        stopHuntMisic();
        if (isHeroLost)
        {
            try
            {
                StopCoroutine(heroLostCoroutine);

            }
            catch (FormatException)
            {
            }
            
            isHeroLost = false;
        }
        blockHeroLostMode = false;


        // The enemy walks at patrol speed to the pointInd taken from the door side it entered
        // last.
        currMovePointTargetInd = pointIndToGoIfDoorIsLock;
        navMeshAgent.speed = speedWalk;

        animator.SetInteger("intPar", 2);
        enemieHoditBehaviour.setGo();//скрипт замены полигонов при беге

        changeTargetToMove(movePointsEnemie[currMovePointTargetInd]);
    }




    void OnEnable()
    {
        // Each listener registered here is removed in OnDisable, so a disabled or destroyed enemy
        // stops receiving these events.
        EventManager.StartListening(MyEventsNames.PAUSE_GAME, pauseGame);
        EventManager.StartListening(MyEventsNames.RESUME_GAME, resumeGame);
        EventManager.StartListening(MyEventsNames.ENEMIE_START_INSTANTIATE, enemieStart);
        EventManager.StartListening(MyEventsNames.ENEMIE_FINISH_INSTANTIATE, enemieFinish);
        EventManager.StartListening(MyEventsNames.HERO_IS_DEAD, heroIsDead);
        EventManager.StartListening(MyEventsNames.HERO_PASS_THE_DOOR, huntHeroInPoint);
        EventManager.StartListening(MyEventsNames.CALL_ENEMIE_TYIGGER_ENTER, callEnemieAction);
        EventManager.StartListening(MyEventsNames.NAVMESH_CHANGED, navMeshChangedListener);
    }

    void OnDisable()
    {
        EventManager.StopListening(MyEventsNames.PAUSE_GAME, pauseGame);
        EventManager.StopListening(MyEventsNames.RESUME_GAME, resumeGame);
        EventManager.StopListening(MyEventsNames.ENEMIE_START_INSTANTIATE, enemieStart);
        EventManager.StopListening(MyEventsNames.ENEMIE_FINISH_INSTANTIATE, enemieFinish);
        EventManager.StopListening(MyEventsNames.HERO_IS_DEAD, heroIsDead);
        EventManager.StopListening(MyEventsNames.HERO_PASS_THE_DOOR, huntHeroInPoint);
        EventManager.StopListening(MyEventsNames.CALL_ENEMIE_TYIGGER_ENTER, callEnemieAction);
        EventManager.StopListening(MyEventsNames.NAVMESH_CHANGED, navMeshChangedListener);
    }

    public void navMeshChangedListener(string _s, bool isHeroMadeEvent)
    {
        // The 0.3-second delay lets the navmesh change take effect before the path is
        // recalculated.
        StartCoroutine(navMeshChangedListenerNumerator());
    }

    IEnumerator navMeshChangedListenerNumerator()
    {
        yield return new WaitForSeconds(0.3f);
        // Before setup ends there is no target, and a dead enemy's agent may be disabled.
        if (completeDelayOnStart && navMeshAgent.enabled)
        {
            calculatePathToTargetPos();
        }
    }


    public void pauseGame(string _s, bool isHeroMadeEvent)
    {
        pauseFunc();
    }

    public void resumeGame(string _s, bool isHeroMadeEvent)
    {
        resumeFunc();
    }

    /// <summary>
    /// для пбработки пока создается враги
    /// </summary>
    /// 
    public void enemieStart(string _s, bool isHeroMadeEvent)
    {
        // The enemy being created ignores its own creation cycle. Enemies that already exist pause
        // at START and resume at FINISH.
        if (!isInstantiateEnemie)
        {
            pauseFunc();
        }
    }

    public void enemieFinish(string _s, bool isHeroMadeEvent)
    {
        if (!isInstantiateEnemie)
        {
            resumeFunc();
        }
        else
        {
            isInstantiateEnemie = false;
        }
    }

    void pauseFunc()
    {
        if (!isAlive)
        {
            return;
        }
        // While isPauseEnemie is set, Update returns early and changeTargetToMove only records
        // requests.
        isPauseEnemie = true;
        navMeshAgent.Stop();
        if (isHeroLost)
        {
            try
            {
                StopCoroutine(heroLostCoroutine);
            }
            catch (FormatException)
            {
            }
            
            // The remaining hunt time is saved. Example: timeHuntAfterLost 5, lost at t=10, paused
            // at t=12 leaves 3.
            timeRemainingHeroLost = timeHuntAfterLost - (Time.time - timeStartHeroLost);
        }


    }

    void resumeFunc()
    {
        if (!isAlive)
        {
            return;
        }
        isPauseEnemie = false;
        // A target requested during the pause is applied before the countdown restarts and the
        // agent resumes.
        if (needChangeTargetAfterPause)
        {
            needChangeTargetAfterPause = false;
            changeTargetToMove(newTargetAfterPause);
        }

        if (isHeroLost)
        {
            // The countdown continues with the saved remainder, not the full timeHuntAfterLost. The
            // start time moves by the pause, so a later pause again saves only what is left.
            timeStartHeroLost = Time.time - (timeHuntAfterLost - timeRemainingHeroLost);
            // Continuing the pause example: resuming at t=20 sets timeStartHeroLost to 20 - (5 -
            // 3) = 18 and waits 3 more seconds.
            heroLostCoroutine = StartCoroutine(heroLostNumerator(timeRemainingHeroLost));
        }
        navMeshAgent.Resume();
    }

    public void callEnemieAction(string _s, bool isHeroMadeEvent)
    {
        if (!isAlive)
        {
            return;
        }
        // Enemies that are hunting or have just lost the hero ignore calls.
        if (isHuntMode || isHeroLost)//если враг охотится или потреял - выходим
        {
            return;
        }
        StartCoroutine(callEnemieActionNumerator());
         
    }

    IEnumerator callEnemieActionNumerator()
    {
        // After 1.5 s the call position is read from the location, so the latest call is used. An
        // enemy that died or took up a hunt meanwhile ignores the call.
        yield return new WaitForSeconds(1.5f);
        if (!isAlive || isHuntMode || isHeroLost)
        {
            yield break;
        }
        Transform tr = currLocationGO.GetComponent<LocationScriptBasic>().lastCallEnemeiePosition;
        NavMeshPath path = new NavMeshPath();
        navMeshAgent.CalculatePath(tr.position, path);
        // The call is followed only if a complete path shorter than disiToCallEnemie exists and a
        // random roll is below propToCallEnemie. Example: propToCallEnemie 0.4 follows about 40
        // percent of in-range calls.
        if (path.status==NavMeshPathStatus.PathComplete)
        {
            float dist = PathLength(path);
            if(dist<disiToCallEnemie)
            {
                float rnd= UnityEngine.Random.value;
                if (rnd < propToCallEnemie)
                {
                    // The enemy runs at hunt speed, but isHuntMode stays false. On arrival Update
                    // treats the call position like a patrol point and returns the enemy to
                    // patrol.
                    navMeshAgent.speed = speedHunt;

                    animator.SetInteger("intPar", 3);
                    enemieHoditBehaviour.setRun();//скрипт замены полигонов при беге

                    changeTargetToMove(tr);
                    audioSorse.volume = SoundManager.GetSoundVolume();
                    if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
                    {
                        audioSorse.PlayOneShot(startHuntAudioClip);
                    }


                }
            }
        }
        
    }

    float PathLength(NavMeshPath path)
    {
        // A path with fewer than two corners has length 0.
        if (path.corners.Length < 2)
            return 0;

        Vector3 previousCorner = path.corners[0];
        float lengthSoFar = 0.0F;
        // The straight segments between consecutive corners are summed. Example: corners (0,0,0),
        // (3,0,0) and (3,0,4) give 3 + 4 = 7.
        for (int i = 1; i < path.corners.Length; i++)
        {
            Vector3 currentCorner = path.corners[i];
            lengthSoFar += Vector3.Distance(previousCorner, currentCorner);
            previousCorner = currentCorner;
        }
        return lengthSoFar;
    }



    public void huntHeroInPoint(string _s, bool isHeroMadeEvent)//триггер на дверях, установлены передвижения по тригерам
    {
        if (!isAlive)
        {
            return;
        }

        // Any earlier hunt block is lifted whenever the hero passes a door, whether or not this
        // enemy is hunting.
        if (blockHeroLostMode)
        {
            blockHeroLostMode = false;
            stopHuntMisic();
        }

        if (isHuntMode || isHeroLost)
        {
            // The door and side the hero went through come from HeroScript. Direction 1 uses the
            // door's L data and 2 uses its R data.
            doorTrigger dt = targetHero.gameObject.GetComponent<HeroScript>().doorTriggerHeroEntry;

            if (targetHero.gameObject.GetComponent<HeroScript>().doorHeroEntryDirection == 1)
            {
                if (dt.pointIndHuntHeroL == -1)
                {
                    return;
                }

                // The enemy reroutes only if it is not closer to the L side. Example: 8 units from
                // L and 3 from R, with pointIndHuntHeroL set, sends it to that point.
                float distToL = Vector3.Distance(gameObject.transform.position, dt.LGo.transform.position);//первая точка
                float distToR = Vector3.Distance(gameObject.transform.position, dt.RGo.transform.position);
                if(distToL<distToR)
                {
                    return;
                }
                currMovePointTargetInd = dt.pointIndHuntHeroL;
                doorIndToContinueHunt = dt.doorInd;
            }
            if (targetHero.gameObject.GetComponent<HeroScript>().doorHeroEntryDirection == 2)
            {
                if (dt.pointIndHuntHeroR == -1)
                {
                    return;
                }
               

                float distToL = Vector3.Distance(gameObject.transform.position, dt.LGo.transform.position);//первая точка
                float distToR = Vector3.Distance(gameObject.transform.position, dt.RGo.transform.position);
                if (distToR < distToL)
                {
                    return;
                }
                currMovePointTargetInd = dt.pointIndHuntHeroR;
                doorIndToContinueHunt = dt.doorInd;
            }
            

            isHuntMode = false;
            if (isHeroLost)
            {
                try
                {
                    StopCoroutine(heroLostCoroutine);
                }
                catch (FormatException)
                {
                }

                isHeroLost = false;
            }

            // While set, sighting cannot start a normal hunt. It lasts until the enemy passes
            // doorIndToContinueHunt or another reset happens.
            blockHeroLostMode = true;

            // navMeshAgent.speed is not changed here, so the speed set for the hunt stays in
            // effect.
            animator.SetInteger("intPar", 3);
            enemieHoditBehaviour.setRun();//скрипт замены полигонов при беге

            changeTargetToMove(movePointsEnemie[currMovePointTargetInd]);
            audioSorse.volume = SoundManager.GetSoundVolume();
            if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
            {
                audioSorse.PlayOneShot(startHuntAudioClip);
            }

        }

    }


    public void hitArrowToEnemie()
    {
        if (!isAlive)
        {
            return;
        }
        // Every death method follows the same order: count the kill, turn off both colliders, play
        // the death animation, clear isAlive and stop the agent. deadEnemieNumerator removes the
        // body 15 seconds later.
        GameSettings.Instance.enemieKilled();
        colMain.enabled = false;
        colArrow.enabled = false;
        animator.SetInteger("intPar", 5);
        enemieHoditBehaviour.setStop();
        isAlive = false;
        navMeshAgent.Stop();
        StartCoroutine(deadEnemieNumerator(15, 1));
        audioSorse.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
        {
            audioSorse.PlayOneShot(enemieDeadAudioClip);
        }

        SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_BALISTA"); //Balista
        // Analytics failures are caught and ignored, so an exception from the analytics call
        // cannot interrupt the death sequence.
        try
        {
            AnalyticsEvent.Custom("Enemy_Kill_Balista", new Dictionary<string, object>
        {
            {"enemy_type", (int)type },
            {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty }
        });
        }
        catch (System.Exception)
        {
        }
    }


    public void killFireAction()
    {
        if (!isAlive)
        {
            return;
        }

        GameSettings.Instance.enemieKilled();
        colMain.enabled = false;
        colArrow.enabled = false;
        animator.SetInteger("intPar", 5);
        enemieHoditBehaviour.setStop();
        isAlive = false;
        navMeshAgent.Stop();
        StartCoroutine(deadEnemieNumerator(15, 1));
        audioSorse.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
        {
            audioSorse.PlayOneShot(enemieDeadAudioClip);
        }
        SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_FIRE"); //fire
        try
        {
            AnalyticsEvent.Custom("Enemy_Kill_Fire", new Dictionary<string, object>
        {
            {"enemy_type", (int)type },
            {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty }
        });
        }
        catch (System.Exception)
        {
        }
    }

    public void killKolyaAction()
    {
        if (!isAlive)
        {
            return;
        }
        GameSettings.Instance.enemieKilled();
        colMain.enabled = false;
        colArrow.enabled = false;
        animator.SetInteger("intPar", 6);
        enemieHoditBehaviour.setStop();
        isAlive = false;
        navMeshAgent.Stop();
        // The stakes death also disables the agent, unlike the arrow and fire deaths.
        navMeshAgent.enabled = false;
        StartCoroutine(deadEnemieNumerator(15, 2));
        audioSorse.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
        {
            audioSorse.PlayOneShot(enemieDeadAudioClip);
        }
        // The extra sound plays 7 seconds after death, before deadEnemieNumerator destroys the
        // object at 15 seconds.
        StartCoroutine(soundUpalSkolyev());
        SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_KOLYA"); //koluu
        try
        {
            AnalyticsEvent.Custom("Enemy_Kill_Kolya", new Dictionary<string, object>
        {
            {"enemy_type", (int)type },
            {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty }
        });
        }
        catch (System.Exception)
        {
        }
    }

    IEnumerator soundUpalSkolyev()
    {
        yield return new WaitForSeconds(7);
        audioSorse.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
        {
            audioSorse.PlayOneShot(enemieUpalSkolyevAudioClip);
        }
    }



    public void killPlatformaAction()
    {
        if (!isAlive)
        {
            return;
        }
        GameSettings.Instance.enemieKilled();
        colMain.enabled = false;
        colArrow.enabled = false;
        animator.SetInteger("intPar", 7);
        enemieHoditBehaviour.setStop();
        isAlive = false;
        navMeshAgent.Stop();
        // The platform death disables the agent as well, and it passes dead type 3 to the
        // transparent body.
        navMeshAgent.enabled = false;
        StartCoroutine(deadEnemieNumerator(15, 3));
        audioSorse.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())//если режим не активирован ничего не включаем
        {
            audioSorse.PlayOneShot(enemieDeadAudioClip);
        }
        SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_PLATFORMA");
        try
        {
            AnalyticsEvent.Custom("Enemy_Kill_Platforma", new Dictionary<string, object>
        {
            {"enemy_type", (int)type },
            {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty }
        });
        }
        catch (System.Exception)
        {
        }
    }

    IEnumerator deadEnemieNumerator(float delay = 15, int deadType=1)
    {
        // The hunt music stops at once, and the body stays for delay seconds.
        stopHuntMisic();
        yield return new WaitForSeconds(delay);
        currLocationGO.GetComponent<LocationScriptBasic>().enemieIsDead((int)type,gameObject.transform);

       // A transparent body with the same pose is created under the location object, and deadType
       // selects its variant. Destroying this object then ends its coroutines.
       transparentDeadGO= Instantiate(transparentDeadPrefab, transform.position, transform.rotation, currLocationGO.transform);
        transparentDeadGO.GetComponent<EnemieDeadTransparentFade>().show(deadType);

        Destroy(gameObject);
    }






}
