namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// One cross-promotion ad. Order above zero ranks it; zero or less leaves it unranked.
	/// </summary>
	public class AdData
	{
		public int Order;
	}
}
