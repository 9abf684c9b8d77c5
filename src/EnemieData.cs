using UnityEngine;

/// <summary>
/// Tuning of one enemy. Each array holds one entry per difficulty (GameStateDifficulty: sandbox,
/// easy, middle, hard, veryhard), read by EnemieScript at start; the defaults are EnemieScript's
/// own.
/// </summary>
[CreateAssetMenu(menuName = "EnemieDataAsset", fileName = "enemieData.asset")]
public class EnemieData : ScriptableObject
{
    public GameSettings.GameStateEnemieType type;

    public float[] distanceToAttack = {2, 2, 2, 2, 2};              // close attack distance, m
    public bool[] needAttack = {true, true, true, true, true};      // false = never attacks the hero
    public float[] speedWalk = {1, 1, 1, 1, 1};                     // patrol speed
    public float[] speedHunt = {2.5f, 2.5f, 2.5f, 2.5f, 2.5f};      // hunt speed
    public float[] timeHuntAfterLost = {5, 5, 5, 5, 5};             // s of chasing after losing sight
    public int[] tryOpenDoorToDestroyCount = {10, 10, 10, 10, 10};  // tries at a locked door before breaking it
    public int[] distanceForward = {30, 30, 30, 30, 30};            // sight radius in front
    public int[] distanceBackward = {3, 3, 3, 3, 3};                // sight radius behind
    public float[] angleForward = {30, 30, 30, 30, 30};             // degrees; behind is 180 - this
    public float[] disiToCallEnemie = {20, 20, 20, 20, 20};         // longest path to answer a noise
    public float[] propToCallEnemie = {0.5f, 0.5f, 0.5f, 0.5f, 0.5f}; // chance 0..1 of answering
}
