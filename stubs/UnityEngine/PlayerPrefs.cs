// Part of the plain stand-in of the Unity engine for running the scripts without Unity: PlayerPrefs, kept in a text file (EngineHost.PlayerPrefsFile), written through on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string s_File;
		static readonly Dictionary<string, KeyValuePair<char, string>> s_Values = new Dictionary<string, KeyValuePair<char, string>>();

		internal static string File
		{
			get { if (s_File == null) UseFile(null); return s_File; }
		}

		/// <summary>Chooses the file and reads it (null: the default file in the temp folder).</summary>
		internal static void UseFile(string path)
		{
			s_File = string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "unity-standin-playerprefs.txt") : path;
			s_Values.Clear();
			if (!System.IO.File.Exists(s_File)) return;
			foreach (string line in System.IO.File.ReadAllLines(s_File, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1) continue;
				s_Values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
			}
		}

		static void Ensure() { if (s_File == null) UseFile(null); }

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (var kv in s_Values)
				sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			try
			{
				string dir = Path.GetDirectoryName(s_File);
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				System.IO.File.WriteAllText(s_File, sb.ToString(), new UTF8Encoding(false));
			}
			catch (Exception e) { Debug.LogWarning("PlayerPrefs could not be written: " + e.Message); }
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static void Set(string key, char kind, string value)
		{
			Ensure();
			s_Values[key] = new KeyValuePair<char, string>(kind, value);
			// Every Set rewrites the whole file at once, while Unity keeps changes in memory and
			// writes them on quit or on PlayerPrefs.Save.
			Write();
		}
		static bool TryGet(string key, char kind, out string value)
		{
			Ensure();
			value = null;
			if (key == null || !s_Values.TryGetValue(key, out var v) || v.Key != kind) return false;
			value = v.Value;
			return true;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int defaultValue)
		{
			return TryGet(key, 'i', out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		}
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue)
		{
			return TryGet(key, 'f', out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, 's', value ?? string.Empty); }
		public static string GetString(string key, string defaultValue) { return TryGet(key, 's', out string s) ? s : defaultValue; }
	}
}
