using UnityEngine;

namespace SyreVik.Framework
{
	/// <summary>
	/// Base of the managers. Each one lives on the GameManager object; see GameManager.GetFramework.
	/// </summary>
	public class GameFramework : MonoBehaviour
	{
	}
}
