/*
 * Registers a push notification service on Start and reads the type field of each incoming
 * notification's payload in OnNotification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SetUpPush : MonoBehaviour {

	void Start () {
		// Make service with cb RegisterEvent.
		GDPushService c2dmService = new GDPushService();
		c2dmService.RegisterEvent += OnNotification;
		// Add service as supported push service.
		GamedoniaPushNotifications.AddService(c2dmService);
	}

	// Call back on notification.
	private void OnNotification(Dictionary<string,object> notification) {
		// A null payload becomes an empty table, and a missing type key becomes an empty string,
		// so the switch always gets a value.
		Hashtable payload = notification["payload"] != null ? (Hashtable)notification["payload"] : new Hashtable();
		string type = payload.ContainsKey("type") ? payload["type"].ToString() : string.Empty;
		switch (type) {
		case "****Get The Big Coin" :
			break;
		default :
			break;
		}
	}
	private static Dictionary<string, int> ic;
	void SendFromServer(){
	}
}
