// Stand-in for the cross-promotion service's ad board (UIAdBoard): not rebuilt; it logs what it is asked.
using UnityEngine;

namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// The board that shows the cross-promotion ads.
	/// </summary>
	public static class UIAdBoard
	{
		public enum DisplayMode
		{
			STOP,
			LOOP
		}

		public static void SetDisplayMode(DisplayMode mode)
		{
			Debug.Log("UIAdBoard.SetDisplayMode(" + mode + ")");
		}

		public static void Hide()
		{
			Debug.Log("UIAdBoard.Hide");
		}
	}
}
