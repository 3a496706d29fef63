// Stand-in for the cross-promotion service's login ad panel (LoginAdPanel): not rebuilt; it logs what it is asked and always wants the login ad.
using UnityEngine;

namespace SyreVik.CrossPromotion
{
	public static class LoginAdPanel
	{
		public static bool CheckNeedLoginAD()
		{
			Debug.Log("LoginAdPanel.CheckNeedLoginAD -> True");
			return true;
		}
	}
}
