/*
 * Switches between two objects: clozeGO shown and openGO hidden at Start or on setCloze, and the
 * reverse on setOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChekIsCompleteScript : MonoBehaviour
{

   public GameObject clozeGO;
   public GameObject openGO;
   

   // Start is called before the first frame update
   void Start()
   {
      setCloze();
   }

   public void setCloze()
   {
      clozeGO.SetActive(true);
      openGO.SetActive(false);
      
   }

   public void setOpen()
   {
      clozeGO.SetActive(false);
      openGO.SetActive(true);

   }

 
}
