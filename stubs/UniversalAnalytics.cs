// Stand-in for the UniversalAnalytics plug-in: no network; each hit goes to the log.
using UnityEngine;

public static class UniversalAnalytics
{
	public static void LogScreenView(string screen)
	{
		Debug.Log("Analytics screen view: " + screen);
	}

	public static void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("Analytics event: " + category + " / " + action + " / " + label + " / " + value);
	}
}
