using UnityEngine;

namespace SyreVik.Util
{
	/// <summary>
	/// Outlines drawn with Gizmos lines in the plane that faces inFace.
	/// </summary>
	public static class GizmosHelper
	{
		private const int CIRCLE_SEGMENTS = 32;

		/// <summary>
		/// Two unit vectors at right angles to each other and to the facing direction.
		/// </summary>
		private static void GetAxes(Vector3 inFace, out Vector3 outU, out Vector3 outV)
		{
			Vector3 theFace = inFace.normalized;
			Vector3 theOther = Mathf.Abs(theFace.y) < 0.99f ? Vector3.up : Vector3.right;
			outU = Vector3.Cross(theFace, theOther).normalized;
			outV = Vector3.Cross(theFace, outU);
		}

		public static void DrawCircle(Vector3 inCenter, Vector3 inFace, float inRadius, Color inColor)
		{
			Vector3 theU, theV;
			GetAxes(inFace, out theU, out theV);
			Gizmos.color = inColor;
			Vector3 thePrevious = inCenter + theU * inRadius;
			for (int i = 1; i <= CIRCLE_SEGMENTS; ++i)
			{
				float theAngle = i * 2f * Mathf.PI / CIRCLE_SEGMENTS;
				Vector3 thePoint = inCenter + (theU * Mathf.Cos(theAngle) + theV * Mathf.Sin(theAngle)) * inRadius;
				Gizmos.DrawLine(thePrevious, thePoint);
				thePrevious = thePoint;
			}
		}

		/// <summary>
		/// A grid of inWidthGrid by inHeightGrid cells (at least one each) over inSize.
		/// </summary>
		public static void DrawPlane(Vector3 inCenter, Vector3 inFace, Vector2 inSize, int inWidthGrid, int inHeightGrid, Color inColor)
		{
			Vector3 theU, theV;
			GetAxes(inFace, out theU, out theV);
			Gizmos.color = inColor;
			int theWidthGrid = Mathf.Max(1, inWidthGrid);
			int theHeightGrid = Mathf.Max(1, inHeightGrid);
			Vector3 theCorner = inCenter - theU * (inSize.x / 2) - theV * (inSize.y / 2);
			for (int i = 0; i <= theWidthGrid; ++i)
			{
				Vector3 theStart = theCorner + theU * (inSize.x * i / theWidthGrid);
				Gizmos.DrawLine(theStart, theStart + theV * inSize.y);
			}
			for (int i = 0; i <= theHeightGrid; ++i)
			{
				Vector3 theStart = theCorner + theV * (inSize.y * i / theHeightGrid);
				Gizmos.DrawLine(theStart, theStart + theU * inSize.x);
			}
		}

		public static void DrawCross(Vector3 inCenter, Vector3 inFace, float inRadius, Color inColor)
		{
			Vector3 theU, theV;
			GetAxes(inFace, out theU, out theV);
			Gizmos.color = inColor;
			Gizmos.DrawLine(inCenter - theU * inRadius, inCenter + theU * inRadius);
			Gizmos.DrawLine(inCenter - theV * inRadius, inCenter + theV * inRadius);
		}
	}
}
