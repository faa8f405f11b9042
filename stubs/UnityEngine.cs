// Stand-in for the Unity engine: only the members that DataManager calls, with no scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		// There are no scenes to load, so objects kept across them are only remembered
		public static List<Object> keptObjects = new List<Object>();

		public static void DontDestroyOnLoad(Object target){
			keptObjects.Add(target);
		}
	}

	public class MonoBehaviour : Object {
	}

	public static class Application {
		public static string persistentDataPath = Directory.CreateDirectory(
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarGame")).FullName;
	}

	// One key=value a line in a text file under persistentDataPath; a key never set reads 0
	public static class PlayerPrefs {
		static string FilePath(){
			return Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		}

		static Dictionary<string, int> Read(){
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if(File.Exists(FilePath())){
				foreach(string line in File.ReadAllLines(FilePath())){
					int split = line.IndexOf('=');
					prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
				}
			}
			return prefs;
		}

		public static int GetInt(string key){
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value){
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath(), prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
