// Stand-in for the Gamedonia push SDK that src/SetUpPush.cs calls: services register here; no push
// server is reached, so no notification arrives.
using System;
using System.Collections.Generic;

public class GDPushService
{
	public event Action<Dictionary<string, object>> RegisterEvent;
}

public static class GamedoniaPushNotifications
{
	/// <summary>The services that registered for pushes.</summary>
	public static readonly List<GDPushService> Services = new List<GDPushService>();

	public static void AddService(GDPushService service) { Services.Add(service); }
}
