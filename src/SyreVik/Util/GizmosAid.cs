/*
 * Draws an editor gizmo at the object's position in the chosen shape and color. Sphere uses
 * Unity's gizmo call, while Circle, Plane and Cross go to GizmosHelper along with FaceVector.
 */
using UnityEngine;
namespace SyreVik.Util
{
	public class GizmosAid : MonoBehaviour
	{
		public enum EDrawType {
			Circle,
			Sphere,
			Plane,
			Cross,
		}

		public EDrawType Type; 
		public int WidthGrid;
		public Vector3 FaceVector = new Vector3 (0, 1, 0);
		public float Radius = 1f;
		public Vector2 Size = Vector2.zero;
		public int HeightGrid = 1;
		public Color Color = Color.white;

		void OnDrawGizmos ()
		{
			// Sphere takes no color argument, so setting Gizmos.color here is what colors it.
			Gizmos.color = Color;
			switch (Type) {
			case EDrawType.Circle:
				GizmosHelper.DrawCircle (transform.position, FaceVector, Radius, Color);
				break;
			case EDrawType.Sphere:
				Gizmos.DrawSphere (transform.position, Radius);
				break; 
			
			case EDrawType.Plane:
				GizmosHelper.DrawPlane (transform.position, FaceVector, Size, WidthGrid, HeightGrid, Color);
				break;

			case EDrawType.Cross:
				GizmosHelper.DrawCross (transform.position, FaceVector, Radius, Color);
				break;
			}

		}


	}

}
