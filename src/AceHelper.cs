using System;
using System.Collections;
using UnityEngine;

public class AceHelper
{
	// Waits scaled seconds, then calls back.
	public static IEnumerator waitThenCallback (float seconds, Action callback)
	{
		yield return new WaitForSeconds (seconds);
		callback ();
	}
}
