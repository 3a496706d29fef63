// Stand-in for the cross-promotion service's login ad panel (LoginAdPanel): not rebuilt; it logs what it is asked.
using UnityEngine;

namespace SyreVik.CrossPromotion
{
	public static class LoginAdPanel
	{
		/// <summary>
		/// Whether the login ad should be shown (default true; tests may change it).
		/// </summary>
		public static bool sNeedLoginAD = true;

		public static bool CheckNeedLoginAD()
		{
			Debug.Log("LoginAdPanel.CheckNeedLoginAD -> " + sNeedLoginAD);
			return sNeedLoginAD;
		}
	}
}
