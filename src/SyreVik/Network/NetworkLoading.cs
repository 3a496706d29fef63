/*
 * Static wrapper over the loading panel. Process shows it, and Done closes it, passing an optional
 * callback to PanelLoading.Finish. Error closes it the same way and then logs the code.
 */
using SimpleJson;
using UnityEngine;
using SyreVik.UI;

namespace SyreVik.Network {
	public class NetworkLoading {
		public static void Process() {
			PanelLoading.Begin ();
		}

		public static void Done() {
			PanelLoading.Finish ();
		}

		public static void Done(PanelLoading.LoadingFinishCallback callback) {
			PanelLoading.Finish (callback);
		}

		public static void Error(NetworkErrorCode error) {
			NetworkLoading.Error (error, null);
		}

		public static void Error(NetworkErrorCode error, PanelLoading.LoadingFinishCallback callback) {
			NetworkLoading.Done (callback);
			
			Debug.LogError("Network error. code = " + error);
		}
	}
}
