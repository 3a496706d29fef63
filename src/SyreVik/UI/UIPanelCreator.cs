using SyreVik.Framework;
using UnityEngine;

namespace SyreVik.UI
{
	public static class UIPanelCreator
	{
		/// <summary>
		/// Instantiates the panel prefab at Resources/panelName and parks it, inactive, under the
		/// UIManager's disable zone. Null when there is no such prefab.
		/// </summary>
		public static UIBasePanel Create(string panelName)
		{
			UIBasePanel thePrefab = Resources.Load<UIBasePanel>(panelName);
			if (thePrefab == null)
			{
				Debug.LogError("UIPanelCreator: panel " + panelName + " not found");
				return null;
			}
			UIBasePanel thePanel = Object.Instantiate(thePrefab);
			thePanel.name = thePrefab.name;
			thePanel.transform.SetParent(GameManager.GetFramework<UIManager>().DisableZone, false);
			thePanel.gameObject.SetActive(false);
			return thePanel;
		}
	}
}
