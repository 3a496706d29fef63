// Stand-in for the push-notification service that the studio's ServerPushManager fronts: not rebuilt; it logs when it starts.
using UnityEngine;

namespace SyreVik.Framework
{
	public class ServerPushManager : GameFramework
	{
		/// <summary>
		/// Whether this manager has registered for push messages (in Awake).
		/// </summary>
		public bool IsRegistered
		{
			get { return mRegistered; }
		}

		[SerializeField]
		private bool mRegistered = false;

		private void Awake()
		{
			mRegistered = true;
			Debug.Log("ServerPushManager.Awake: registered for push messages");
		}
	}
}
