// Stand-in for the Prime31 P31Prefs key-value store: a small working replacement kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Prime31
{
	public static class P31Prefs
	{
		enum Kind { Int, Float, String }

		struct Entry
		{
			public Kind kind;
			public int intValue;
			public float floatValue;
			public string stringValue;
		}

		static readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
		static string path;
		static bool loaded;
		static bool hooked;

		public static int getInt(string key)
		{
			Entry e;
			return Get(key, Kind.Int, out e) ? e.intValue : 0;
		}

		public static float getFloat(string key)
		{
			Entry e;
			return Get(key, Kind.Float, out e) ? e.floatValue : 0f;
		}

		public static string getString(string key)
		{
			Entry e;
			return Get(key, Kind.String, out e) ? e.stringValue : "";
		}

		public static void setInt(string key, int value)
		{
			EnsureLoaded();
			entries[key] = new Entry { kind = Kind.Int, intValue = value };
		}

		public static void setFloat(string key, float value)
		{
			EnsureLoaded();
			entries[key] = new Entry { kind = Kind.Float, floatValue = value };
		}

		public static void setString(string key, string value)
		{
			EnsureLoaded();
			entries[key] = new Entry { kind = Kind.String, stringValue = value ?? "" };
		}

		/// <summary>Host/test-facing: switches to the given file and reloads the values from it.</summary>
		public static void UseFile(string filePath)
		{
			path = filePath;
			loaded = false;
			EnsureLoaded();
		}

		/// <summary>Host/test-facing: writes every value to the current file.</summary>
		public static void Save()
		{
			EnsureLoaded();
			var sb = new StringBuilder();
			foreach (var pair in entries)
			{
				string kind, value;
				switch (pair.Value.kind)
				{
				case Kind.Int: kind = "int"; value = pair.Value.intValue.ToString(CultureInfo.InvariantCulture); break;
				case Kind.Float: kind = "float"; value = pair.Value.floatValue.ToString("R", CultureInfo.InvariantCulture); break;
				default: kind = "string"; value = pair.Value.stringValue; break;
				}
				sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
			Console.Error.WriteLine("P31Prefs: saved " + entries.Count + " values to " + path);
		}

		static bool Get(string key, Kind kind, out Entry entry)
		{
			EnsureLoaded();
			return entries.TryGetValue(key, out entry) && entry.kind == kind;
		}

		/// <summary>
		/// The file is read once, on first use, from the P31PREFS path or prefs.txt. It is written
		/// only by Save, on pause or on quit, so values set after the last save are lost if the
		/// process ends any other way.
		/// </summary>
		static void EnsureLoaded()
		{
			if (!hooked)
			{
				hooked = true;
				UnityEngine.EngineLoop.ApplicationPaused += paused => { if (paused) Save(); };
				UnityEngine.EngineLoop.ApplicationQuitting += Save;
			}
			if (loaded) return;
			loaded = true;
			if (path == null)
			{
				path = Environment.GetEnvironmentVariable("P31PREFS");
				if (string.IsNullOrEmpty(path)) path = "prefs.txt";
			}
			entries.Clear();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllText(path).Split('\n'))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				switch (parts[0])
				{
				case "int": entries[key] = new Entry { kind = Kind.Int, intValue = int.Parse(value, CultureInfo.InvariantCulture) }; break;
				case "float": entries[key] = new Entry { kind = Kind.Float, floatValue = float.Parse(value, CultureInfo.InvariantCulture) }; break;
				case "string": entries[key] = new Entry { kind = Kind.String, stringValue = value }; break;
				}
			}
			Console.Error.WriteLine("P31Prefs: loaded " + entries.Count + " values from " + path);
		}

		/// <summary>
		/// Backslash, tab, newline and carriage return are escaped so that each entry stays one
		/// line of exactly three tab-separated fields, which Unescape then reverses.
		/// </summary>
		static string Escape(string s)
		{
			var sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
				case '\\': sb.Append("\\\\"); break;
				case '\t': sb.Append("\\t"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
