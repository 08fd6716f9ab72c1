/*
 * Builds save-data paths under the app's persistent data folder, inside an optional slot subfolder
 * chosen with SetSaveSlot. CheckDir creates any missing folders within the current slot.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 存档目录: savePath下每个存档位(如用户id)一个子目录
/// </summary>
public class CibaSavingFile
{
	public static bool saveEncryption = false;

	static string _saveSlot = string.Empty;

	public static string savePath
	{
		get { return Application.persistentDataPath + "/Save"; }
	}

	/// <summary>
	/// 当前存档位的目录, 存档位为空时即savePath
	/// </summary>
	public static string slotPath
	{
		get { return _saveSlot == string.Empty ? savePath : savePath + "/" + _saveSlot; }
	}

	public static void SetSaveSlot(string slot)
	{
		_saveSlot = slot;
	}

	public static void CheckDir(string dir)
	{
		Directory.CreateDirectory(slotPath + "/" + dir);
	}
}
