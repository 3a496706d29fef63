using UnityEngine;

namespace SyreVik.UI
{
	/// <summary>
	/// Makes the anchor object of a name on a camera.
	/// </summary>
	public abstract class UIBaseAnchor
	{
		public abstract Transform CreateAnchor(string anchorName, Camera targetCamera);
	}

	public class UISettings
	{
		public string DefaultCameraName;
		public UIBaseAnchor DefaultBaseAnchor;
	}
}
