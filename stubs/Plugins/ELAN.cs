// Stand-in for ELAN (Easy Local Android Notifications): nothing is scheduled; each call is logged.
using UnityEngine;

public static class ELANManager
{
	public static void SendNotification(string title, string message, long delay)
	{
		Debug.Log("ELANManager: notification \"" + title + "\" \"" + message + "\" in " + delay + " s");
	}

	public static void ScheduleRepeatingNotification(string title, string message, long delay, long rep)
	{
		Debug.Log("ELANManager: repeating notification \"" + title + "\" \"" + message + "\" in " + delay + " s, every " + rep + " s");
	}

	public static void CancelRepeatingNotification()
	{
		Debug.Log("ELANManager: repeating notification cancelled");
	}
}
