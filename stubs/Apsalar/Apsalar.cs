// Stand-in for Apsalar (analytics): keeps the events it is sent in memory, in order, and sends nothing.
// Tests read Apsalar.sent_events.
using System.Collections.Generic;

public static class Apsalar
{
	public static readonly List<(string name, Dictionary<string, object> parameters)> sent_events = new List<(string, Dictionary<string, object>)>();

	public static void SendEvent(Dictionary<string, object> parameters, string eventName)
	{
		sent_events.Add((eventName, parameters));
	}
}
