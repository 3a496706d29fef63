using System;
using System.Collections;
using UnityEngine;

namespace SyreVik.Transition
{
	/// <summary>
	/// Fades a cover sprite over Duration seconds: Enter clears it, Exit fills it, and each calls
	/// back when done. Unscaled time, so a paused game still leaves the scene.
	/// </summary>
	public class BaseTransition : MonoBehaviour
	{
		public float Duration = 0.5f;
		public tk2dBaseSprite Cover;

		public void Enter(Action inCallback)
		{
			StartCoroutine(Fade(1f, 0f, inCallback));
		}

		public void Exit(Action inCallback)
		{
			StartCoroutine(Fade(0f, 1f, inCallback));
		}

		private IEnumerator Fade(float inFrom, float inTo, Action inCallback)
		{
			for (float theTime = 0; theTime < Duration; theTime += Time.unscaledDeltaTime)
			{
				SetAlpha(Mathf.Lerp(inFrom, inTo, theTime / Duration));
				yield return null;
			}
			SetAlpha(inTo);
			if (inCallback != null)
			{
				inCallback();
			}
		}

		private void SetAlpha(float inAlpha)
		{
			if (Cover == null)
			{
				return;
			}
			Color theColor = Cover.color;
			theColor.a = inAlpha;
			Cover.color = theColor;
		}
	}
}
