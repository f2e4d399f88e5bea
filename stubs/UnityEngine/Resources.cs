// Stand-in for the Unity engine: Resources reads assets saved as JSON under Resources/ beside
// the program, one file an asset named by the file, its fields by name and enums by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

		// the same instances on each call
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			Object[] assets;
			if (!loaded.TryGetValue(path, out assets))
			{
				string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.json");
				Array.Sort(files, StringComparer.Ordinal);
				JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
				options.Converters.Add(new JsonStringEnumConverter());
				assets = new Object[files.Length];
				for (int i = 0; i < files.Length; i++)
				{
					assets[i] = (Object)JsonSerializer.Deserialize(File.ReadAllText(files[i]), systemTypeInstance, options);
					assets[i].name = Path.GetFileNameWithoutExtension(files[i]);
				}
				loaded[path] = assets;
			}
			return assets;
		}
	}
}
