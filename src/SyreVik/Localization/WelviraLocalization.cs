using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Localization
{
	/// <summary>
	/// The key=value texts of the current language, read from Resources/Localization/language.
	/// Starts in the system language when there is a file for it, else in English.
	/// </summary>
	public class WelviraLocalization
	{
		private const string LOCALIZATION_PATH = "Localization/";

		private static WelviraLocalization sInstance;

		public static WelviraLocalization instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = new WelviraLocalization();
				}
				return sInstance;
			}
		}

		private Dictionary<string, string> mTexts = new Dictionary<string, string>();
		private List<WelviraLocalizeObject> mListeners = new List<WelviraLocalizeObject>();
		private string mLanguage;

		private WelviraLocalization()
		{
			if (!Load(Application.systemLanguage.ToString()))
			{
				Load(WelviraLanguageKey.ENGLISH);
			}
		}

		/// <summary>
		/// Setting it loads that language's texts and tells every listener; a language without a
		/// file is refused and the current one stays.
		/// </summary>
		public string currentLanguage
		{
			get { return mLanguage; }
			set
			{
				if (!Load(value))
				{
					Debug.LogError("WelviraLocalization: no texts for " + value);
				}
			}
		}

		/// <summary>
		/// False, with nothing changed, when the language has no file.
		/// </summary>
		private bool Load(string inLanguage)
		{
			TextAsset theAsset = Resources.Load(LOCALIZATION_PATH + inLanguage) as TextAsset;
			if (theAsset == null)
			{
				return false;
			}
			mLanguage = inLanguage;
			mTexts = new ByteReader(theAsset).ReadDictionary();
			foreach (WelviraLocalizeObject theListener in mListeners.ToArray())
			{
				theListener.OnLanguageChanged(inLanguage);
			}
			return true;
		}

		/// <summary>
		/// A missing key gives the key itself.
		/// </summary>
		public string Get(string inKey)
		{
			string theText;
			return mTexts.TryGetValue(inKey, out theText) ? theText : inKey;
		}

		public static string Localize(string inKey)
		{
			return instance.Get(inKey);
		}

		public void AddListener(WelviraLocalizeObject inListener)
		{
			if (!mListeners.Contains(inListener))
			{
				mListeners.Add(inListener);
			}
		}

		public void RemoveListener(WelviraLocalizeObject inListener)
		{
			mListeners.Remove(inListener);
		}
	}
}
