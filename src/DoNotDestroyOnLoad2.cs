using UnityEngine;
 
/// <summary>
/// This cript is used to not destroy the object wehn loading a new scene
/// </summary>
public class DoNotDestroyOnLoad2 : MonoBehaviour 
{
    //keep only one instance of the game object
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
            
            // Any later object with this script is destroyed in Awake, even one from a different
            // scene.
            Destroy(this.gameObject);
        }
    }

}
