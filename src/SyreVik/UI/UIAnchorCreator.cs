using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.UI
{
	/// <summary>
	/// Anchors are made once per name, as children of the named camera, and made again when a
	/// scene load has destroyed them.
	/// </summary>
	public class UIAnchorCreator
	{
		private string mCameraName;
		private UIBaseAnchor mBaseAnchor;
		private Dictionary<string, Transform> mAnchors = new Dictionary<string, Transform>();

		public UIAnchorCreator(string inCameraName, UIBaseAnchor inBaseAnchor)
		{
			mCameraName = inCameraName;
			mBaseAnchor = inBaseAnchor;
		}

		public Transform GetAnchor(string inAnchorName)
		{
			Transform theAnchor;
			if (mAnchors.TryGetValue(inAnchorName, out theAnchor) && theAnchor != null)
			{
				return theAnchor;
			}

			GameObject theCamera = GameObject.Find(mCameraName);
			if (theCamera == null)
			{
				Debug.LogError("UIAnchorCreator: camera " + mCameraName + " not found");
				return null;
			}
			theAnchor = mBaseAnchor.CreateAnchor(inAnchorName, theCamera.GetComponent<Camera>());
			theAnchor.SetParent(theCamera.transform, false);
			mAnchors[inAnchorName] = theAnchor;
			return theAnchor;
		}
	}
}
