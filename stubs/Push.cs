// Stand-in for the Gamedonia push SDK that src/SetUpPush.cs calls: a service registers; no push
// server is reached, so no notification arrives.
using System;
using System.Collections.Generic;

public class GDPushService
{
	public event Action<Dictionary<string, object>> RegisterEvent;
}

public static class GamedoniaPushNotifications
{
	public static void AddService(GDPushService service) { }
}
