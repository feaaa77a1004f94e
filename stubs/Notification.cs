// Stand-in for the phone's local notifications, which are not rebuilt here: it only logs when the
// reminder would come.
using UnityEngine;

public class Notification
{
	public static void SetNotification(int seconds)
	{
		Debug.Log("Notification: reminder in " + seconds + " s");
	}
}
