// Stand-in for the analytics plug-in (outside code; its service is not reached): it prints the hit that
// would be sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen (string title)
	{
		print ("analytics screen: " + title);
	}

	public void LogEvent (EventHitBuilder builder)
	{
		print ("analytics event: " + builder.category + " / " + builder.action);
	}
}

public class EventHitBuilder
{
	internal string category, action;

	public EventHitBuilder SetEventCategory (string eventCategory)
	{
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction (string eventAction)
	{
		action = eventAction;
		return this;
	}
}
