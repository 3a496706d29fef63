using UnityEngine;

namespace SyreVik.Framework
{
	/// <summary>
	/// Persistent singleton, created on first access and kept across scene loads. It holds one
	/// component of each GameFramework type and runs coroutines for code that has no object.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		private static GameManager sInstance;

		public static GameManager Instance
		{
			get
			{
				if (sInstance == null)
				{
					GameObject theObject = new GameObject("GameManager");
					DontDestroyOnLoad(theObject);
					sInstance = theObject.AddComponent<GameManager>();
				}
				return sInstance;
			}
		}

		/// <summary>
		/// Finds the one T on the GameManager object, adding it on first use.
		/// </summary>
		public static T GetFramework<T>() where T : GameFramework
		{
			T theFramework = Instance.GetComponent<T>();
			if (theFramework == null)
			{
				theFramework = Instance.gameObject.AddComponent<T>();
			}
			return theFramework;
		}
	}
}
