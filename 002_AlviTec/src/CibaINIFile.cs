/*
 * Parses INI text loaded from a resource into a flat map of string values, then reads them back as
 * string, int or float. A key that is missing or cannot be parsed gives the default instead. A
 * failed load leaves the map empty.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// INI文件: "key=value"行, "[Section]"之后的key读作"Section.key"; 以;或#开头的行为注释
/// </summary>
public class CibaINIFile
{
	Dictionary<string, string> _values = new Dictionary<string, string>();

	public void LoadResource(string path)
	{
		_values.Clear();
		string text = CibaResourceLoad.LoadText(path);
		if (text == null)
		{
			CibaLog.Warning("CibaINIFile.LoadResource: not found: " + path);
			return;
		}

		string section = string.Empty;
		foreach (var l in text.Split('\n'))
		{
			// Trim also drops the '\r' left by CRLF line ends.
			var line = l.Trim();
			if (line == string.Empty || line.StartsWith(";") || line.StartsWith("#"))
				continue;
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2).Trim();
				continue;
			}
			int i = line.IndexOf('=');
			if (i <= 0)
				continue;
			string key = line.Substring(0, i).Trim();
			if (section != string.Empty)
				key = section + "." + key;
			// Only the first '=' splits, and a repeated key overwrites the earlier one; "[Audio]"
			// then "volume=0.5" stores "0.5" under "Audio.volume".
			_values[key] = line.Substring(i + 1).Trim();
		}
	}

	public string Get(string key, string defaultValue)
	{
		string v;
		return _values.TryGetValue(key, out v) ? v : defaultValue;
	}

	public int GetInt(string key, int defaultValue)
	{
		int v;
		return int.TryParse(Get(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public float GetFloat(string key, float defaultValue)
	{
		float v;
		return float.TryParse(Get(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}
}
