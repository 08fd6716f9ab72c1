/*
 * Works like CibaXmlFile, but for the current save slot. Paths sit under CibaSavingFile.slotPath,
 * and the flag is CibaSavingFile.saveEncryption. Loading reuses CibaXmlFile.LoadFile, so it also
 * falls back to new T().
 */
using System.IO;

/// <summary>
/// 当前存档位(CibaSavingFile)下的XML文件, CibaSavingFile.saveEncryption打开时加密
/// </summary>
public class CibaXmlSavingFile
{
	static string _GetPath(string name)
	{
		return CibaSavingFile.slotPath + "/" + name + ".xml";
	}

	public static bool Exists(string name)
	{
		return File.Exists(_GetPath(name));
	}

	public static void Delete(string name)
	{
		if (Exists(name))
			File.Delete(_GetPath(name));
	}

	public static void SaveData<T>(T data, string name)
	{
		var path = _GetPath(name);
		// Creates the slot folder and any subfolder in name first; for example, "quests/main"
		// needs slotPath/quests.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, CibaXmlSerialize.Serialize(data, CibaSavingFile.saveEncryption));
	}

	public static T LoadData<T>(string name, bool logError = true) where T : new()
	{
		return CibaXmlFile.LoadFile<T>(_GetPath(name), CibaSavingFile.saveEncryption, logError);
	}

	/// <summary>
	/// 目录下存档的名字(不含扩展名)
	/// </summary>
	public static string[] GetFileName(string dir)
	{
		// Only files directly in that folder are listed.
		var files = Directory.GetFiles(CibaSavingFile.slotPath + "/" + dir, "*.xml");
		for (int i = 0; i < files.Length; i++)
		{
			files[i] = Path.GetFileNameWithoutExtension(files[i]);
		}
		return files;
	}
}
