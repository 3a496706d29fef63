// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Resources.Load (host-registered assets, else text assets from the output's Resources folder).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			if (Engine.Assets.TryGetValue(path, out Object asset) && Object.Alive(asset))
			{
				if (type.IsInstanceOfType(asset)) return asset;
				if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
				if (asset is Component c && type == typeof(GameObject)) return c.gameObject;
				return null;
			}
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = FindFile(path);
			if (file == null) return null;
			return new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
		}

		static string FindFile(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root)) return null;
			string dir = Path.GetDirectoryName(Path.Combine(root, path));
			string stem = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, stem + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")) return f;
			return null;
		}
	}
}
