/*
 * On initialization and on each language change, looks up LocalizeKey through WelviraLocalization
 * and switches the attached tk2dSprite to the returned sprite name. Does nothing when there is no
 * sprite or the key is empty.
 */
using UnityEngine;
using SyreVik.Util;

namespace SyreVik.Localization {
	public class WelviraLocalizeImage: WelviraLocalizeObject {

		override protected void OnInit()
		{
			this.UpdateImage();
		}

		override public void OnLanguageChanged(string language)
		{
			base.OnLanguageChanged(language);
			this.UpdateImage();
		}

		void UpdateImage()
		{
			UpdateTk2dSprite ();
		}
		
		void UpdateTk2dSprite()
		{
			UpdateTk2dSprite (WelviraLocalization.instance.currentLanguage);
		}

		void UpdateTk2dSprite(string language)
		{
			tk2dSprite sprite = base.gameObject.GetComponent<tk2dSprite>();
			if(sprite != null && LocalizeKey.Length > 0)
			{
				sprite.SetSprite(WelviraLocalization.Localize(LocalizeKey));
			}
		}
	}
}
