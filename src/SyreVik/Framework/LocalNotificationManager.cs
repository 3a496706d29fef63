/*
 * On first access, creates a GameObject with the Android local-notification component and hands it
 * out through the base notification type.
 */
using UnityEngine;
using SyreVik.Notification;

namespace SyreVik.Framework {
	public class LocalNotificationManager {
		static BaseLocalNotification sNotification;

		public static BaseLocalNotification NotificationInstance {
			get { 
				if(sNotification == null) {
					GameObject gameobject = new GameObject("LocalNotification");
					sNotification = gameobject.AddComponent<LocalNotificationAndroid>();
				}
				return sNotification;
			}
		}
	}
}
