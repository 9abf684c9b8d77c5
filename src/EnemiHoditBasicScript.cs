/*
 * Empty base whose Start calls virtual myStart; subclasses override it and the
 * setStay/setGo/setRun/setStop hooks.
 */
using UnityEngine;

public class EnemiHoditBasicScript : MonoBehaviour {

	// Use this for initialization
	void Start () {		
		myStart ();
	}

	public virtual void myStart(){
	}

	public virtual void setStay(){
	}

	public virtual void setGo(){
	}

	public virtual void setRun(){
	}

	public virtual void setStop(){
	}
}
