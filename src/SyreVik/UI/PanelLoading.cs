/*
 * Begin shows the loading panel, found by its Resources path NAME, under the "AnchorCenter" anchor
 * through the framework's UIManager, and Finish hides it by the same path.
 */
using SyreVik.Framework;

namespace SyreVik.UI
{
	/// <summary>
	/// Shown while a network request is out.
	/// </summary>
	public class PanelLoading : UIBasePanel
	{
		public const string NAME = "UIPrefabs/PanelLoading";

		public delegate void LoadingFinishCallback();

		public static void Begin()
		{
			GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorCenter");
		}

		public static void Finish()
		{
			Finish(null);
		}

		public static void Finish(LoadingFinishCallback callback)
		{
			GameManager.GetFramework<UIManager>().HidePanel(NAME);
			// The callback runs only after HidePanel returns, and a null callback is skipped.
			if (callback != null)
			{
				callback();
			}
		}
	}
}
