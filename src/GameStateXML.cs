using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves and loads one PlayerData as an XML file under Application.persistentDataPath. The file
/// name is given by the caller, e.g. "Profile1_SaveData.xml".
/// </summary>
[Serializable]
public class GameStateXML {

	private static string GetPath(string fileName) {
		return Path.Combine(Application.persistentDataPath, fileName);
	}

	public static bool CheckFile(string fileName) {
		return File.Exists(GetPath(fileName));
	}

	/// <summary>
	/// Returns the stored PlayerData, or null when the file cannot be read as one.
	/// </summary>
	public static object LoadXML(string fileName) {
		try {
			using(FileStream stream = File.OpenRead(GetPath(fileName)))
				return new XmlSerializer(typeof(PlayerData)).Deserialize(stream);
		}
		catch(Exception e) {
			Debug.LogWarning("Cannot load " + fileName + ": " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// Writes the data over any earlier file of that name; false when it could not be written.
	/// </summary>
	public static bool CreateXML(string fileName, PlayerData data) {
		try {
			using(FileStream stream = File.Create(GetPath(fileName)))
				new XmlSerializer(typeof(PlayerData)).Serialize(stream, data);
			return true;
		}
		catch(Exception e) {
			Debug.LogWarning("Cannot save " + fileName + ": " + e.Message);
			return false;
		}
	}

	public static void DeleteXML(string fileName) {
		File.Delete(GetPath(fileName));
	}
}
