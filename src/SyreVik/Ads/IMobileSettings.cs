/*
 * Holds i-mobile publisher, media and spot ids for iOS and Android in a ScriptableObject, exposed
 * through static properties that load it lazily from Resources. Each setter writes only when the
 * value differs and then calls DirtyEditor, whose body is empty. If no asset named IMobileSettings
 * loads, a new in-memory instance is made, and its ids all start as empty strings.
 */
using UnityEngine;

namespace SyreVik.Ads
{
	public class IMobileSettings : ScriptableObject
	{
		/// <summary>
		/// Resources.Load is given this name without an extension, so the asset has to sit in a
		/// Resources folder.
		/// </summary>
		private const string iMobileSettingsAssetName = "IMobileSettings";
		private const string iMobileSettingsPath = "IMobile/Resources";
		private const string iMobileSettingsAssetExtension = ".asset";

		/// <summary>
		/// Cached object that Instance fills on first access and returns after that.
		/// </summary>
		private static IMobileSettings instance;

		[SerializeField]
		private string miOSPublisherId = string.Empty;
		public static string iOSPublisherId
		{
			get { return Instance.miOSPublisherId; }
			set
			{
				// Comparing first means assigning an unchanged value does not call DirtyEditor.
				if (Instance.miOSPublisherId != value)
				{
					Instance.miOSPublisherId = value;
					DirtyEditor();
				}
			}
		}
		[SerializeField]
		private string miOSMediaId = string.Empty;
		public static string iOSMediaId
		{
			get { return Instance.miOSMediaId; }
			set
			{
				if (Instance.miOSMediaId != value)
				{
					Instance.miOSMediaId = value;
					DirtyEditor();
				}
			}
		}
		[SerializeField]
		private string miOSWallSpotId = string.Empty;
		public static string iOSWallSpotId
		{
			get { return Instance.miOSWallSpotId; }
			set
			{
				if (Instance.miOSWallSpotId != value)
				{
					Instance.miOSWallSpotId = value;
					DirtyEditor();
				}
			}
		}
		[SerializeField]
		private string miOSIconSpotId = string.Empty;
		public static string iOSIconSpotId
		{
			get { return Instance.miOSIconSpotId; }
			set
			{
				if (Instance.miOSIconSpotId != value)
				{
					Instance.miOSIconSpotId = value;
					DirtyEditor();
				}
			}
		}


		[SerializeField]
		private string mAndroidPublisherId = string.Empty;
		/// <summary>
		/// The Android values are the ones IMobileAdsHelper passes to the plugin.
		/// </summary>
		public static string AndroidPublisherId
		{
			get { return Instance.mAndroidPublisherId; }
			set
			{
				if (Instance.mAndroidPublisherId != value)
				{
					Instance.mAndroidPublisherId = value;
					DirtyEditor();
				}
			}
		}
		[SerializeField]
		private string mAndroidMediaId = string.Empty;
		public static string AndroidMediaId
		{
			get { return Instance.mAndroidMediaId; }
			set
			{
				if (Instance.mAndroidMediaId != value)
				{
					Instance.mAndroidMediaId = value;
					DirtyEditor();
				}
			}
		}
		[SerializeField]
		private string mAndroidWallSpotId = string.Empty;
		public static string AndroidWallSpotId
		{
			get { return Instance.mAndroidWallSpotId; }
			set
			{
				if (Instance.mAndroidWallSpotId != value)
				{
					Instance.mAndroidWallSpotId = value;
					DirtyEditor();
				}
			}
		}
		[SerializeField]
		private string mAndroidIconSpotId = string.Empty;
		public static string AndroidIconSpotId
		{
			get { return Instance.mAndroidIconSpotId; }
			set
			{
				if (Instance.mAndroidIconSpotId != value)
				{
					Instance.mAndroidIconSpotId = value;
					DirtyEditor();
				}
			}
		}

		private static IMobileSettings Instance
		{
			get
			{
				if (instance == null)
				{
					// With "as", a missing asset and an object of another type both give null, so
					// both cases fall through to creating an instance.
					instance = Resources.Load(iMobileSettingsAssetName) as IMobileSettings;
					// A created instance lives only in the static field, so values set on it are
					// not written to any asset by this code.
					if (instance == null)
					{
						// If not found, autocreate the asset object.
						instance = CreateInstance<IMobileSettings>();
					}
				}
				return instance;
			}
		}

		private static void DirtyEditor()
		{
		}
	}
}
