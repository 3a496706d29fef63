namespace SyreVik.Framework
{
	/// <summary>
	/// AudioPlayer channels by priority.
	/// </summary>
	public static class SoundPriority
	{
		public const int Medium = 1;
	}
}
