using UnityEngine;
 
/// <summary>
/// This cript is used to not destroy the object wehn loading a new scene
/// </summary>
public class DoNotDestroyOnLoad : MonoBehaviour 
{
    /// <summary>
    /// Static per class, so it stays true for the whole app run, even after the kept object is
    /// destroyed.
    /// </summary>
    private static bool created = false;
	
	
	
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        if(!created){
            // dont destroy the game object
            DontDestroyOnLoad(this.gameObject);
            created = true;
             
        }else{
            
            // Copies coming from reloaded scenes are removed and the first object is kept.
            Destroy(this.gameObject);
        }
    }
 
     
     
}
