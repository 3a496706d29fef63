using UnityEngine;

namespace SyreVik.Localization {
	public class WelviraLocalizeObject : MonoBehaviour {

		public string LocalizeKey = string.Empty;

		public delegate void LanguageChangedCallBack();

		public LanguageChangedCallBack OnLanguageChangedCB;

		// Use this for initialization
		void Awake () {
			// Registers before OnInit, so subclasses can localize at once.
			WelviraLocalization.instance.AddListener (this);
			OnInit ();
		}

		void OnDestroy()
		{
			WelviraLocalization.instance.RemoveListener (this);
		}

		virtual protected void OnInit()
		{
		}

		/// <summary>
		/// Overrides call this base so that OnLanguageChangedCB is invoked.
		/// </summary>
		virtual public void OnLanguageChanged(string language) {
			if (OnLanguageChangedCB != null) {
				OnLanguageChangedCB();
			}
		}
	}
}
