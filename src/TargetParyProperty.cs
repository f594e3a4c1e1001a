/*
 * Holds a score and priority value attached to a target object.
 */
using UnityEngine;

public class TargetParyProperty : MonoBehaviour 
{
	public int score;
	public int priority;
}
