// Stand-in for the push-notification service that the studio's ServerPushManager fronts: not rebuilt; it logs when it starts.
using UnityEngine;

namespace SyreVik.Framework
{
	public class ServerPushManager : GameFramework
	{
		private void Awake()
		{
			Debug.Log("ServerPushManager.Awake: registered for push messages");
		}
	}
}
