using UnityEngine;

/// <summary>
/// Holds the carousel items and their container for the enemy selector, which reads them after
/// instantiating the prefab.
/// </summary>
public class MenuSelectEnemies3dScript : MonoBehaviour
{
	public GameObject[] listObjGO;
	
	public GameObject listObjContGO;
	
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
