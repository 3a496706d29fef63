/*
 * Android version that reaches a Java plugin class through static AndroidJavaClass calls. Each
 * Send overload leads into the three-argument one. That overload converts the target time to
 * seconds from now and ignores times not in the future. Awake cancels any pending notifications.
 */
using UnityEngine;
using System;

namespace SyreVik.Notification {
	public class LocalNotificationAndroid: BaseLocalNotification {

		// Use this for initialization
		void Awake () {
			CleanAll();
		}

		// Notify
		public override void Send(string message, DateTime newDate) {
			this.Send(message, newDate, string.Empty);
		}

		public override void Send(string message, DateTime newDate, string soundName) {
			if(newDate > DateTime.Now) {
				using(AndroidJavaClass _unityC = new AndroidJavaClass("com.kskkbys.unitygcmplugin.UnityLocalNotification")) {
					//バックグラウンドに入った時点から表示までの「秒」数を引数に渡す
	        		float _time = (float)newDate.Subtract(DateTime.Now).TotalSeconds;
					_unityC.CallStatic("startNotification", message, _time);
				}
			}
		}

		public override void Send(string message, int hour, int min, int sec) {
				int year = DateTime.Now.Year;
				int month = DateTime.Now.Month;
				int day = DateTime.Now.Day;
				// Uses today's date at the given time; for example, 21, 30, 0 gives 21:30 today.
				// If that time has already passed, the later Send drops it.
				DateTime newDate = new DateTime(year, month, day, hour, min, sec);
				this.Send(message, newDate);
			
		}

		// 清除消息
		public override void CleanAll() {
			using(AndroidJavaClass _unityC = new AndroidJavaClass("com.kskkbys.unitygcmplugin.UnityLocalNotification")) {
				_unityC.CallStatic("cancelAllNotification");
			}
		}
	}
}
