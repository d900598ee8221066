/*
 * Writes the level state held in a LevelControl's logicData to levelSave.dat under
 * Application.persistentDataPath with BinaryFormatter, and reads it back.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class LevelSaveLoad  {
	LevelControl levelControl;

	public LevelSaveLoad (LevelControl levelControlReference) {
		levelControl = levelControlReference;

	}

	/// <summary>
	/// File.Create overwrites any earlier save. The LogicData type must be marked serializable, or
	/// Serialize throws.
	/// </summary>
	public void Save() {
		BinaryFormatter bf = new BinaryFormatter ();
		MonoBehaviour.print ("save location = " + Application.persistentDataPath);
		using FileStream file = File.Create (Application.persistentDataPath + "/levelSave.dat");
		bf.Serialize (file, levelControl.logicData);
		file.Close ();
	}

	/// <summary>
	/// Opens with FileMode.Open, so it throws when no save file exists yet. Save has to have run at
	/// least once first.
	/// </summary>
	public LogicData LoadLogicData() {
		BinaryFormatter bf = new BinaryFormatter ();
		using FileStream file = File.Open (Application.persistentDataPath + "/levelSave.dat", FileMode.Open);
		LogicData newLogic = (LogicData) bf.Deserialize (file);
		file.Close ();
		MonoBehaviour.print ("LoadLogicData finished!");
	
		return newLogic;
	}
}
