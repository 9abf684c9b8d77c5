/*
 * Waypoint holding its own index and the indices of linked points, one of which getNearMovePoint
 * may pick.
 */
using UnityEngine;

public class enemieMovePoint : MonoBehaviour
{
   public int pointInd;
   public int[] nearMovePoints;
   [HeaderAttribute("false - просто так сюда не идем при патрулировании")]
   [HeaderAttribute("        только при преследовании например или еще как")]
   public bool IsMainPoint = true;
 
   private int nearCounter = 1;
   private int nearFrequency = 1;
   private float nearProp = 0.8f;

   /// <summary>
   /// With frequency 1, each call while the counter is 1 rolls: 80% returns a random linked index
   /// and resets the counter to 0, so the next call returns -1. A failed roll returns -1 and rolls
   /// again next call.
   /// </summary>
   public int getNearMovePoint()
   {
      if (nearCounter == nearFrequency)
      {
         float rnd = Random.value;
         
         if (rnd <= nearProp)
         {
            nearCounter = 0;
            int nearInd = Random.Range(0, nearMovePoints.Length);
            return nearMovePoints[nearInd];
         }
         else
         {
            return -1;
         }
      }
      else
      {
         nearCounter++;
         return -1;
      }
   }
}
