using System;
using System.Collections;
using UnityEngine;

namespace SyreVik.Util
{
	/// <summary>
	/// One timer per object: StartTimer calls back after the given seconds of game time, unless
	/// StopTimer or a new StartTimer comes first.
	/// </summary>
	public class AlarmTimer : MonoBehaviour
	{
		private Coroutine mAlarm;

		public static AlarmTimer GetTimer(GameObject inObject)
		{
			AlarmTimer theTimer = inObject.GetComponent<AlarmTimer>();
			if (theTimer == null)
			{
				theTimer = inObject.AddComponent<AlarmTimer>();
			}
			return theTimer;
		}

		public void StartTimer(float inSeconds, Action inCallback)
		{
			StopTimer();
			mAlarm = StartCoroutine(Alarm(inSeconds, inCallback));
		}

		public void StopTimer()
		{
			if (mAlarm != null)
			{
				StopCoroutine(mAlarm);
				mAlarm = null;
			}
		}

		private IEnumerator Alarm(float inSeconds, Action inCallback)
		{
			yield return new WaitForSeconds(inSeconds);
			mAlarm = null;
			inCallback();
		}
	}

	public static class AlarmTimerExtension
	{
		public static AlarmTimer GetTimer(this GameObject inObject)
		{
			return AlarmTimer.GetTimer(inObject);
		}
	}
}
