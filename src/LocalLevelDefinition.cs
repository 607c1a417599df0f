using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A level read from an XML file in the Levels folder under the persistent data path.
/// </summary>
[XmlRoot("Level")]
public class LocalLevelDefinition : LevelDefinition
{
	private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(LocalLevelDefinition));

	/// <summary>
	/// Gets the folder of the local level files.
	/// </summary>
	public static string Folder
	{
		get
		{
			return Path.Combine(Application.persistentDataPath, "Levels");
		}
	}

	/// <summary>
	/// True once the level has been completed.
	/// </summary>
	public bool Beaten { get; set; }

	[XmlIgnore]
	public string FilePath { get; private set; }

	public static LocalLevelDefinition Read(string filePath)
	{
		using (FileStream stream = File.OpenRead(filePath))
		{
			LocalLevelDefinition level = (LocalLevelDefinition)_serializer.Deserialize(stream);
			level.FilePath = filePath;
			return level;
		}
	}

	/// <summary>
	/// Writes the level back to its file.
	/// </summary>
	public void Save()
	{
		using (FileStream stream = File.Create(FilePath))
		{
			_serializer.Serialize(stream, this);
		}
	}
}
