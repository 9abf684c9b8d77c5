/*
 * Runs the player character's life cycle and reacts to the triggers it enters. spawnHero disables
 * control behind a wake-up camera. endSpawnAnimation, called from outside, removes that camera,
 * restores hero control and sets isFinishSpawnAnim so Update starts driving the walk animation.
 * Each death path stops the hunt music, fires HERO_IS_DEAD, hides the inventory, clears isAlive
 * and disables control. Then, at once or after a delay, it puts a dead camera in place and reaches
 * endDeadAnim, which pauses the game and shows the death menu. CONTINUE_GAME_AFTER_DEAD resumes
 * and respawns, while OnTriggerEnter also tracks door crossings, safety zones and low ceilings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;


public class HeroScript : MonoBehaviour
{
   /// <summary>
   /// Set in OnTriggerEnter only when a crossing through a door completes.
   /// </summary>
   public doorTrigger doorTriggerHeroEntry;//дверь через которую он вошел в коридор   doorHeroEntryDirection
   public int doorHeroEntryDirection = 1;// 1 2 вход в комнату слева или справа от двери
   public bool isAlive = true;
   
   private Vector3 lastStepPos;   
   private float heroGoAnimMult;
   public Animator heroGoAnimator;
   /// <summary>
   /// Stays false until endSpawnAnimation. Until then, Update only does the ground check and
   /// returns before the animation and camera-turn code.
   /// </summary>
   private bool isFinishSpawnAnim;
   
   [HeaderAttribute("Find in script")]
   private float distToStep = 1.2f;
   private bool _isControl;    


   public GameObject camearDeadPrefab;
   private GameObject cameraDeadGO;

   public GameObject camearWakeUpPrefab;
   private GameObject cameraWakeUpGO;

   public GameObject currLocationGO;

   private int heroVertState = 1; //0-сидит 1-встал 2-пригнулся
   private int sitUpZoneInd;

   /// <summary>
   /// Cleared while inside a sitUp trigger so upDownListener won't stand the hero up. Set again on
   /// exit and on respawn.
   /// </summary>
   private bool mayUpHero = true;
   
   
   private GameObject mainCameraGO;

   public bool isGrounded = true;

  /// <summary>
  /// While true (and spawn finished), Update turns the main camera toward targetDeadPos. killHero
  /// sets it, and finishKillHero or the Kolya death clears it.
  /// </summary>
  private bool rotateToEnemie = false;
  /// <summary>
  /// Used as the Slerp factor 15 × deltaTime. At 60 fps that is about 0.25 of the remaining angle
  /// per frame.
  /// </summary>
  private int speedRotateToEnemie = 15;
  private Vector3 targetDeadPos;

  public int floorType = 0;//стоит на полу: 0-бетон,1-метал, 2- дерево
  private int[] floorSoundsAr = new int[]{1, 2, 3, 4};
  private int[] ventSoundsAr = new int[] {27, 28, 29, 30};
  private int[] derevSoundsAr = new int[] {5, 6, 7, 8};
  private int currStepSoundInd;
  

  public bool isInSafetyZone;

  /// <summary>
  /// Remember the last door trigger touched: the door's index and side (1 for DoorL, 2 for DoorR).
  /// </summary>
  private int passDoorInd;
  private int passDoorDirection;
   private void Awake()
   {
      // Looked up by name in Awake so it exists before any death handler reads its rotation.
      mainCameraGO = GameObject.Find("MainCameraHero");
   }

   private void Start () 
   {
      
      lastStepPos = gameObject.transform.position;
      
      // Clears any leftover look delta and tracked finger in the location's touch controller.
      currLocationGO.GetComponent<LocationController2>().resetNewCoord();
   }

   /// <summary>
   /// Entry for the first spawn. continueGameListener reaches the same spawnHero after a death.
   /// </summary>
   public void initOnStart()
   {
      spawnHero();
   }

   
   
   /// <summary>
   /// Listening only while enabled, so a disabled hero ignores up/down and continue events.
   /// </summary>
   private void OnEnable()
   {
      EventManager.StartListening(MyEventsNames.UP_DOWN_PRESSED, upDownListener);
      EventManager.StartListening(MyEventsNames.CONTINUE_GAME_AFTER_DEAD, continueGameListener);
   }

   private void OnDisable()
   {
      EventManager.StopListening(MyEventsNames.UP_DOWN_PRESSED, upDownListener);
      EventManager.StopListening(MyEventsNames.CONTINUE_GAME_AFTER_DEAD, continueGameListener);
   }

   /// <summary>
   /// Standing (1) goes to crouched (2) and shows the up button. Any other state stands up only
   /// when mayUpHero allows, then shows the down button. Both parameters are ignored.
   /// </summary>
   public void upDownListener(string _s, bool isHeroMadeEvent)
   {
     if (heroVertState == 1) // встал надо сесть
     {
        heroVertState = 2;
        GetComponent<HeroMoveController>().sitAndUp(false);
        EventManager.TriggerEvent(MyEventsNames.SHOW_UP, true);
     }
     else
     {
        if (mayUpHero)//если не мешает потолок встать
        {
           heroVertState = 1;
           GetComponent<HeroMoveController>().sitAndUp(true);
           EventManager.TriggerEvent(MyEventsNames.SHOW_DOWN, true);
        }
     }
   }

   /// <summary>
   /// type picks the aim height above the enemy and the wait before finishKillHero: type 1 aims at
   /// its origin after 1 s, type 2 at 0.5 above after 1.5 s, others keep 1 above and 1 s.
   /// enemieTransform is read without a check, so a transform must be passed.
   /// </summary>
   public void killHero(Transform enemieTransform = null, int type = 1)//type =1 - коля, 2 - лещ, 3, бабайка типа   
   {
      Debug.Log("killHero");
      // Removes any open canvas panel before the death sequence starts.
      CanvasPanelBasic.fastDestroy();
      LocationScriptBasic.Instance.stopHuntMisic();
      
      EventManager.TriggerEvent(MyEventsNames.HERO_IS_DEAD,true);
     InventoryManager.Instance.totalHide();
      rotateToEnemie = true;
      float aimHeight = 1f;
      float waitT = 1f;
      if (type == 1)
      {
         aimHeight = 0;
         waitT = 1f;
      } else if (type == 2)
      {
         aimHeight = 0.5f;
         waitT = 1.5f;
      } else if (type == 2)
      {
         aimHeight = 1f;
         waitT = 1f;
      }
     // Example: an enemy at (2, 0, 5) with type 2 gives a target of (2, 0.5, 5).
     targetDeadPos = new Vector3(enemieTransform.position.x, enemieTransform.position.y + aimHeight, enemieTransform.position.z);
     isAlive = false;
     // With control set to disable, LocationController2 makes no tap raycasts and routes no drags
     // to the camera.
     currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.disable;

     StartCoroutine(finishKillHeroCoroutine(waitT));
     // Analytics errors are caught and dropped; the coroutine has already been started above.
     try
     {
        AnalyticsEvent.Custom("Hero_killed_enemy",
           new Dictionary<string, object>
           {
              {"enemy_type", type},
              {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty}
           }
        );

     }
     catch (Exception  e)
     {
        
     }
   }

   /// <summary>
   /// Waits delay seconds, during which Update keeps turning the camera toward the enemy, then
   /// finishes the kill.
   /// </summary>
   IEnumerator finishKillHeroCoroutine(float delay = 1f)
   {
      yield return new WaitForSeconds(delay);
      finishKillHero();
   }

   /// <summary>
   /// Stops the turn, places the dead camera 1 unit above the hero with the main camera's current
   /// rotation as a child of the location, hides the main camera, shows damage and schedules
   /// endDeadAnim (3 s).
   /// </summary>
   void finishKillHero()
   {
      rotateToEnemie = false;
      
      cameraDeadGO = Instantiate(camearDeadPrefab, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z),
         mainCameraGO.transform.rotation, currLocationGO.transform);
      currLocationGO.GetComponent<LocationScriptBasic>().hideMainCamera();
      MenuMain.Instance.showDamage();
      StartCoroutine(endDeadAnim());
     
   }

   /// <summary>
   /// Used by the kolyaKillTag path, whose handler already showed damage. After 7.5 s it places the
   /// dead camera like finishKillHero, and any exception is swallowed.
   /// </summary>
   IEnumerator finishKolyaDead()
   {
      yield return  new  WaitForSeconds(7.5f);
      try
      {
          cameraDeadGO = Instantiate(camearDeadPrefab, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z),
            mainCameraGO.transform.rotation, currLocationGO.transform);
         currLocationGO.GetComponent<LocationScriptBasic>().hideMainCamera();
         StartCoroutine(endDeadAnim());
      }
      catch (Exception e)
      {
         
      }
   
   }

   /// <summary>
   /// After the delay, hides damage, pauses the game, opens the death menu, marks
   /// HeroMoveController dead and plays the alarm. In this class only continueGameListener resumes
   /// the game.
   /// </summary>
   IEnumerator endDeadAnim(float delay =3f)
   {
      yield return new WaitForSeconds(delay);
      MenuMain.Instance.hideDamage();
      InventoryManager.Instance.pauseGame();
      MenuMain.Instance.daedHero();
      GetComponent<HeroMoveController>().deadHero();
      SoundManager.PlaySound(SoundsIDenum.HERO_DEAD_ALARM);
   }

   /// <summary>
   /// Resumes, clears touch look state, removes the dead camera if one exists and respawns. isAlive
   /// and hero control come back only when endSpawnAnimation runs.
   /// </summary>
   public void continueGameListener(string _s, bool isHeroMadeEvent)
   {
      InventoryManager.Instance.resumeGame();
     
      currLocationGO.GetComponent<LocationController2>().resetNewCoord();
      if (cameraDeadGO)
      {
         Destroy(cameraDeadGO);
      }

      spawnHero();

   }

   /// <summary>
   /// Control stays disabled and the main camera hidden while the wake-up camera plays.
   /// endSpawnAnimation must follow to destroy it and hand control back.
   /// </summary>
   void spawnHero()
   {
      currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.disable;
      currLocationGO.GetComponent<LocationScriptBasic>().hideMainCamera();
      cameraWakeUpGO = Instantiate(camearWakeUpPrefab, currLocationGO.transform );
      lastStepPos = gameObject.transform.position;
   }

   /// <summary>
   /// Restores the alive state, hero control and main camera, then moves the hero to the location's
   /// spawn point. lastStepPos is read after spawnAgain has been given that point.
   /// </summary>
   public void endSpawnAnimation()
   {
      Destroy(cameraWakeUpGO);
      isAlive = true;
      currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.hero;
      InventoryManager.Instance.showInHand();

      currLocationGO.GetComponent<LocationScriptBasic>().showMainCamera();
      GetComponent<HeroMoveController>().spawnAgain(currLocationGO.GetComponent<LocationScriptBasic>().heroSpawnPositionGO.position);
      lastStepPos = gameObject.transform.position;
      // Resets to standing to match fastUpState and the down button shown next.
      heroVertState = 1;
      GetComponent<HeroMoveController>().fastUpState();
      EventManager.TriggerEvent(MyEventsNames.SHOW_DOWN,true);
      mayUpHero = true;
      isFinishSpawnAnim = true;
   }

   void Update ()
   {
      // Casts 0.8 units straight down. The hit's tag sets floorType (floorDerev 2, floorVent 1,
      // else 0). A miss clears isGrounded and leaves floorType as it was.
      RaycastHit hit = new RaycastHit();
      if (Physics.Raycast(transform.position, Vector3.down, out hit, 0.8f))
      {
         if (hit.transform.gameObject.CompareTag("floorDerev"))
         {
            floorType = 2;
         }else if(hit.transform.gameObject.CompareTag("floorVent"))
         {
            floorType = 1;
         }
         else
         {
            floorType = 0;
         }
        
         isGrounded = true;
      }
      else
      {
        
         isGrounded = false;
      }
      
      

      if (!isFinishSpawnAnim)
      {
         return;
      }
      
      // Walk animation speed is velocity over the current posture's speed (sppeedUpState standing,
      // sppeedDownState otherwise). Example: velocity 1.5 over 3 gives 0.5.
      if (heroVertState == 1)
      {
         heroGoAnimMult = GetComponent<HeroMoveController>().getVelocitiMagnitude() / GetComponent<HeroMoveController>().sppeedUpState;
      }
      else
      {
         heroGoAnimMult = GetComponent<HeroMoveController>().getVelocitiMagnitude() / GetComponent<HeroMoveController>().sppeedDownState;
      }

      heroGoAnimator.SetFloat("sppedMult", heroGoAnimMult);
      
      if (rotateToEnemie)
      {
         // Slerp clamps its factor to 1, so once deltaTime reaches 1/15 s the camera snaps to the
         // target; faster frames ease in.
         var _targetRotation = Quaternion.LookRotation(targetDeadPos - mainCameraGO.transform.position);
          mainCameraGO.transform.rotation = Quaternion.Slerp(mainCameraGO.transform.rotation, _targetRotation, speedRotateToEnemie * Time.deltaTime);
      }
      
      
   }

   /// <summary>
   /// Checks the other collider's tag against every case in turn with no early return.
   /// </summary>
   private void OnTriggerEnter(Collider other)
   {
      // Shows the finish scene whether or not the hero is alive.
      if(other.gameObject.CompareTag("exitTrigger"))
      {
         MenuMain.Instance.showFinishScene();
      }

      if(other.gameObject.CompareTag("safetyZoneHero"))
      {
         isInSafetyZone = true;
      }    
      
      if (other.gameObject.CompareTag("sitUp"))
      {
         mayUpHero = false;
         EventManager.TriggerEvent(MyEventsNames.HIDE_UP_DOWN, true);
      }   
      // Touching one side of a new door only records its index and side. Touching the opposite
      // side of that same door next completes a crossing: the side flips, the entry door and side
      // are stored, HERO_PASS_THE_DOOR fires and the zone may change. Example: DoorR then DoorL of
      // door 4 is a crossing that ends on side 1. Touching the same side again does nothing.
      if (other.gameObject.CompareTag("DoorL"))//if door is open hero will pass by .
      {
         
         doorTrigger _dt = other.gameObject.GetComponentInParent<doorTrigger>();
         
         if (_dt.doorInd == passDoorInd)
         {
            if (passDoorDirection == 2)
            {
               passDoorDirection = 1;
               doorTriggerHeroEntry = _dt;
               doorHeroEntryDirection = 1;
               EventManager.TriggerEvent(MyEventsNames.HERO_PASS_THE_DOOR, true);
               // -2 keeps currZoneInd as it is.
               if (_dt.changeCurrZoneLeft != -2)
               {
                  GetComponent<ZoneIndScript>().currZoneInd = _dt.changeCurrZoneLeft;
               }
            }
         }
         else
         {
            passDoorInd = _dt.doorInd;
            passDoorDirection = 1;
         }
      }
      
      if (other.gameObject.CompareTag("DoorR"))
      {
         doorTrigger _dt = other.gameObject.GetComponentInParent<doorTrigger>();
         
         if (_dt.doorInd == passDoorInd)
         {
            if (passDoorDirection == 1)
            {
               passDoorDirection = 2;
               doorTriggerHeroEntry = _dt;
               doorHeroEntryDirection = 2;
               EventManager.TriggerEvent(MyEventsNames.HERO_PASS_THE_DOOR, true);
               if (_dt.changeCurrZoneRight != -2)
               {
                  GetComponent<ZoneIndScript>().currZoneInd = _dt.changeCurrZoneRight;
               }
            }
         }
         else
         {
            passDoorInd = _dt.doorInd;
            passDoorDirection = 2;
         }
      }
      
      // Activate tags only play the warning effect and sound while alive; the matching kill tags
      // run the death sequence.
      if (other.gameObject.CompareTag("fireActivateTag"))
      {
         if (isAlive)
         {
            currLocationGO.GetComponent<LocationScriptBasic>().showKillFireEffect();
            other.gameObject.GetComponent<KillActivationTriggerSound>().playActivationSound();
         }
      }
      
      // Same sequence as killHero but with no target set, so finishKillHero runs after 2 s.
      if (other.gameObject.CompareTag("fireKillTag"))
      {
         if (isAlive)
         {
            LocationScriptBasic.Instance.stopHuntMisic();
            
            EventManager.TriggerEvent(MyEventsNames.HERO_IS_DEAD,true);
            InventoryManager.Instance.totalHide();
            isAlive = false;

            currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.disable;
            StartCoroutine(finishKillHeroCoroutine(2f));
            SoundManager.PlaySound(SoundsIDenum.HERO_ZARIL);
            
            try
            {
               AnalyticsEvent.Custom("Hero_killed_Fire",
                  new Dictionary<string, object>
                  {
                     {"enemy_type", GameSettings.Instance.getCurrSaveSlot().enemieType},
                     {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty}
                  }
               );

            }
            catch (Exception e)
            {
        
            }
            
            
         }
       
         
      }
      
      
      if (other.gameObject.CompareTag("kolyaActivateTag"))
      {
         if (isAlive)
         {
            currLocationGO.GetComponent<LocationScriptBasic>().showKillKolyaEffect();
            other.gameObject.GetComponent<KillActivationTriggerSound>().playActivationSound();
         }
      }
      
      
      // Shows damage at once and stops any camera turn. finishKolyaDead places the dead camera
      // after 7.5 s, and endDeadAnim runs 3 s later, about 10.5 s in all.
      if (other.gameObject.CompareTag("kolyaKillTag"))
      {
         if (isAlive)
         {
            LocationScriptBasic.Instance.stopHuntMisic();
            
            
            rotateToEnemie = false;
            EventManager.TriggerEvent(MyEventsNames.HERO_IS_DEAD,true);
            InventoryManager.Instance.totalHide();
            isAlive = false;

            currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.disable;
            
           MenuMain.Instance.showDamage();
            StartCoroutine(finishKolyaDead());
            SoundManager.PlaySound(SoundsIDenum.HERO_ZARIL);
           	try
				{
					AnalyticsEvent.Custom("Hero_killed_Kolya",
						new Dictionary<string, object>
						{
							{"enemy_type", GameSettings.Instance.getCurrSaveSlot().enemieType},
							{"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty}
						}
					);

				}
				catch (Exception e)
				{
        
				}
         }
       
         
      }
      
      
      // No wait: the dead camera and damage appear immediately, and endDeadAnim runs 3 s later.
      if (other.gameObject.CompareTag("platformaKillTag"))
      {
         if (isAlive)
         {
            LocationScriptBasic.Instance.stopHuntMisic();
            EventManager.TriggerEvent(MyEventsNames.HERO_IS_DEAD,true);
            InventoryManager.Instance.totalHide();
            isAlive = false;

            currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.disable;
            finishKillHero();
            SoundManager.PlaySound(SoundsIDenum.HERO_ZARIL);
            
            try
            {
               AnalyticsEvent.Custom("Hero_killed_Platforma",
                  new Dictionary<string, object>
                  {
                     {"enemy_type", GameSettings.Instance.getCurrSaveSlot().enemieType},
                     {"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty}
                  }
               );

            }
            catch (Exception e)
            {
        
            }
         }
       
         
      }
      // Calls the location hook and plays the fall sound only while alive.
      if (other.gameObject.CompareTag("heroTouchDoski"))
      {
         if (isAlive)
         {
            currLocationGO.GetComponent<LocationScriptBasic>().heroTouchDoski_Loc1();
            SoundManager.PlaySound(SoundsIDenum.HERO_UPAL);
         }
         
      }
      
      // Places the dead camera at once and sets isHeroUpalKolya on it. heroUpalNaKolya shows
      // damage after 2 s, and endDeadAnim runs 3 s after that.
      if (other.gameObject.CompareTag("herostartPadaetKolya"))
      {
         if (isAlive)
         {
            LocationScriptBasic.Instance.stopHuntMisic();
      
            EventManager.TriggerEvent(MyEventsNames.HERO_IS_DEAD,true);
            InventoryManager.Instance.totalHide();
            isAlive = false;

            currLocationGO.GetComponent<LocationScriptBasic>().currControlMode = (int)LocationScriptBasic.ControlTypeLoc.disable;
            SoundManager.PlaySound(SoundsIDenum.HERO_ZARIL);
            rotateToEnemie = false;
            cameraDeadGO = Instantiate(camearDeadPrefab, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z),
               mainCameraGO.transform.rotation, currLocationGO.transform);
            cameraDeadGO.GetComponent<CameraAnimDeadScript>().isHeroUpalKolya = true;
            currLocationGO.GetComponent<LocationScriptBasic>().hideMainCamera();
            StartCoroutine(heroUpalNaKolya());
			
            try
			 {
				AnalyticsEvent.Custom("Hero_killed_Upal",
					new Dictionary<string, object>
					{
						{"enemy_type", GameSettings.Instance.getCurrSaveSlot().enemieType},
						{"difficulty", GameSettings.Instance.getCurrSaveSlot().difficulty}
					}
				);
	
			 }
			 catch (Exception e)
			 {
        
			 }
         }

      }
      
      // Notifies the location on enter whatever isAlive is; OnTriggerExit sends the matching exit
      // calls.
      if (other.gameObject.CompareTag("heroInFireCameraTrigger"))
      {
         currLocationGO.GetComponent<LocationScriptBasic>().heroInFireCameraTrigger_Enter_Loc1();
      }
      if (other.gameObject.CompareTag("heroInGuardZoneTrigger"))
      {
         currLocationGO.GetComponent<LocationScriptBasic>().heroInGuardZoneTrigger_Enter_Loc1();
      }

      // type 0 plays CALL_ENEMIE at its own volume, and any other value plays CALL_ENEMIE2 at half
      // volume. Then the location gets the trigger's transform.
      if (other.gameObject.CompareTag("callEnemieTrigger"))
      {
         CallEnemieTriggerScript cets = other.gameObject.GetComponent<CallEnemieTriggerScript>();
         if (cets.type == 0)
         {
            SoundManager.PlaySound(SoundsIDenum.CALL_ENEMIE);
         }
         else
         {
            SoundManager.PlaySound(SoundsIDenum.CALL_ENEMIE2).SetVolume(0.5f);
         }
         
         currLocationGO.GetComponent<LocationScriptBasic>().
            callEnemieTrigger_Enter_Loc1(other.gameObject.transform);
      }
      
   }

   IEnumerator heroUpalNaKolya()
   {
      yield return  new WaitForSeconds(2f);
      MenuMain.Instance.showDamage();
      StartCoroutine(endDeadAnim());
   }
   
   /// <summary>
   /// Undoes the enter state. Leaving sitUp allows standing again and shows the up button.
   /// </summary>
   private void OnTriggerExit(Collider other)
   {
      if (other.gameObject.CompareTag("safetyZoneHero"))
      {
         isInSafetyZone = false;
      }
      
      if (other.gameObject.CompareTag("sitUp"))
      {
         mayUpHero = true;
         EventManager.TriggerEvent(MyEventsNames.SHOW_UP, true);
      } 
      
      if (other.gameObject.CompareTag("heroInFireCameraTrigger"))
      {
         currLocationGO.GetComponent<LocationScriptBasic>().heroInFireCameraTrigger_Exit_Loc1();
      }
      
      if (other.gameObject.CompareTag("heroInGuardZoneTrigger"))
      {
         currLocationGO.GetComponent<LocationScriptBasic>().heroInGuardZoneTrigger_Exit_Loc1();
      }
   }
   

}
