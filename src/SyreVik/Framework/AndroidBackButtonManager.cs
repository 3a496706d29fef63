using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Framework
{
	/// <summary>
	/// The back key (Escape) calls the newest listener whose object is active. An object has at
	/// most one listener; adding again replaces it and makes it the newest.
	/// </summary>
	public class AndroidBackButtonManager : GameFramework
	{
		public static AndroidBackButtonManager Instance
		{
			get { return GameManager.GetFramework<AndroidBackButtonManager>(); }
		}

		private class Listener
		{
			public GameObject Source;
			public Action Callback;
		}

		private List<Listener> mListeners = new List<Listener>();

		public void AddListener(GameObject inSource, Action inCallback)
		{
			mListeners.RemoveAll(x => x.Source == inSource);
			mListeners.Add(new Listener { Source = inSource, Callback = inCallback });
		}

		public void RemoveListnerBySource(Component inSource)
		{
			mListeners.RemoveAll(x => x.Source == inSource.gameObject);
		}

		private void Update()
		{
			if (!Input.GetKeyDown(KeyCode.Escape))
			{
				return;
			}
			// Listeners of destroyed objects are dropped.
			mListeners.RemoveAll(x => x.Source == null);
			for (int i = mListeners.Count - 1; i >= 0; --i)
			{
				if (mListeners[i].Source.activeInHierarchy)
				{
					mListeners[i].Callback();
					return;
				}
			}
		}
	}
}
