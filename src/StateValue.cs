/*
 * Serializable holder of a value, actState flag, sound and actionDelay.
 */
using System;
using UnityEngine;


[System.Serializable]
public class StateValue{
	public int value;
	public bool actState;
	public int sound;
	public float actionDelay;
}
