using UnityEngine;

namespace SyreVik.UI
{
	/// <summary>
	/// A panel that UIManager shows under an anchor and hides again.
	/// </summary>
	public class UIBasePanel : MonoBehaviour
	{
		/// <summary>
		/// Parents the panel to the anchor keeping its local layout, activates it, then OnShow.
		/// </summary>
		public void Show(Transform inAnchor, object inData)
		{
			transform.SetParent(inAnchor, false);
			gameObject.SetActive(true);
			OnShow(inData);
		}

		public void Hide()
		{
			OnHide();
			gameObject.SetActive(false);
		}

		protected virtual void OnShow(object data)
		{
		}

		protected virtual void OnHide()
		{
		}
	}
}
