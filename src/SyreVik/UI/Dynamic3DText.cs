using UnityEngine;

namespace SyreVik.UI
{
	/// <summary>
	/// A text label.
	/// </summary>
	public class Dynamic3DText : MonoBehaviour
	{
		public string Text = string.Empty;
	}
}
