// Stand-in for the cross-promotion service's settings (CrossPromotionSettings): the app name the game is known by.
namespace SyreVik.CrossPromotion
{
	public static class CrossPromotionSettings
	{
		/// <summary>
		/// The name this game is known by on the cross-promotion server.
		/// </summary>
		public static string AppName = "Bookcase";
	}
}
