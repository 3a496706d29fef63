using UnityEngine;

namespace SyreVik.Framework
{
	public enum EntryEvent
	{
		UI_GO_NEXT_SCENE,
	}

	/// <summary>
	/// Sends UI events to the entry point of the current scene.
	/// </summary>
	public static class EntryPointHelper
	{
		public static void SendEvent(EntryEvent inEvent, object inData)
		{
			if (BaseEntryPoint.sCurrent == null)
			{
				Debug.LogError("EntryPointHelper: no entry point for " + inEvent);
				return;
			}
			BaseEntryPoint.sCurrent.OnEvent(inEvent, inData);
		}
	}

	/// <summary>
	/// The entry of a scene. The newest one awakened is the current one.
	/// </summary>
	public class BaseEntryPoint : MonoBehaviour
	{
		internal static BaseEntryPoint sCurrent;

		private string mNextScene;

		private void Awake()
		{
			sCurrent = this;
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}

		internal void OnEvent(EntryEvent inEvent, object inData)
		{
			if (inEvent == EntryEvent.UI_GO_NEXT_SCENE)
			{
				mNextScene = inData as string;
				OnGoToNextScene(mNextScene);
			}
		}

		/// <summary>
		/// Subclasses may run a transition first; they call GoNextScene when it ends.
		/// </summary>
		protected virtual void OnGoToNextScene(string nextScene)
		{
			GoNextScene();
		}

		protected void GoNextScene()
		{
			Application.LoadLevel(mNextScene);
		}
	}
}
