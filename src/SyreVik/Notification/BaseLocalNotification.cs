/*
 * Base component whose Send and CleanAll do nothing here and are overridden per platform. It
 * survives scene loads. While RegularNotificationTime is positive, each pause schedules
 * RegularNotificationMsg that many seconds ahead, and each resume clears all notifications.
 */
using UnityEngine;
using System;

namespace SyreVik.Notification {
	public class BaseLocalNotification: MonoBehaviour {
		private int mRegularNotificationTime = -1;
		private string mRegularNotificationMsg = "default message";

		public int RegularNotificationTime {
			set { this.mRegularNotificationTime = value; }
		}

		public string RegularNotificationMsg {
			set { this.mRegularNotificationMsg = value; }
		}

		// Use this for initialization
		void Start () {
			DontDestroyOnLoad(this.transform.gameObject);
		}

		// Notify
		public virtual void Send(string message, int hour, int min, int sec) {
		}
	
		public virtual void Send(string message, DateTime newDate) {
		}
	
		public virtual void Send(string message, DateTime newDate, string soundName) {
		}

		// 清除消息
		public virtual void CleanAll() {
		}

		void OnApplicationPause(bool paused) {
			// The default of -1, or zero, disables the pause reminder.
			if(mRegularNotificationTime > 0) {
				if(paused) {
					this.Send(mRegularNotificationMsg, System.DateTime.Now.AddSeconds(mRegularNotificationTime));
				}
				else {
					this.CleanAll();
				}
			}
		}
	}
}
