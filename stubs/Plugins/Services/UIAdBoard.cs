// Stand-in for the cross-promotion service's ad board (UIAdBoard): not rebuilt; it keeps its display mode and hidden flag and logs what it is asked.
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

		/// <summary>
		/// The current display mode (STOP until set).
		/// </summary>
		public static DisplayMode CurrentMode { get; private set; }

		/// <summary>
		/// True while no ad is shown on the board.
		/// </summary>
		public static bool IsHidden { get; private set; } = true;

		public static void SetDisplayMode(DisplayMode mode)
		{
			Debug.Log("UIAdBoard.SetDisplayMode(" + mode + ")");
			CurrentMode = mode;
		}

		public static void Hide()
		{
			Debug.Log("UIAdBoard.Hide");
			IsHidden = true;
		}
	}
}
