using UnityEngine;

namespace Assets.Scripts.Scene
{
	public static class UICommon
	{
		/// <summary>
		/// The T on the transform or on its nearest parent that has one; null when none has.
		/// </summary>
		public static T GetParentComponent<T>(Transform inTransform) where T : Component
		{
			for (Transform theTransform = inTransform; theTransform != null; theTransform = theTransform.parent)
			{
				T theComponent = theTransform.GetComponent<T>();
				if (theComponent != null)
				{
					return theComponent;
				}
			}
			return null;
		}
	}
}
