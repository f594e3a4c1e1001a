/*
 * Gates Debug.Log behind the static isLogAvailable switch, which starts false, so messages are
 * dropped until it is set.
 */
using UnityEngine;
 
public static class DCLog 
{
	//------------------------------------------------------------------
	// Log
	//------------------------------------------------------------------
	public static void Log ( string str ) 
	{
		if ( isLogAvailable ) Debug.Log ( str );
	}

	public static bool isLogAvailable = false;
}
