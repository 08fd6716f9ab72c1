/*
 * Loads, once, the message prefixes that the log handlers should ignore, from a text resource
 * named "ErrorMask" read through CibaResourceManager. Blank lines and lines starting with '#'
 * are skipped. A line starting with "W : " masks warnings; "E : " or no prefix at all masks
 * errors. A message is masked when it starts with any listed prefix. Until Init runs both lists
 * are empty and nothing is masked.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CibaErrorMask : MonoBehaviour
{
    static List<string> _errorMask = new List<string>();
    static List<string> _warningMask = new List<string>();
    static bool _init = false;
	public static void Init (string path="Data/Info")
    { 
        if (_init)
        {
            return;
        }
        try
        {
            string text = CibaResourceManager.instance.LoadText(path, "ErrorMask", "txt", true);
            StringReader sr = new StringReader(text);
            string line=null;
            while((line=sr.ReadLine())!=null)
            {
                line = line.Trim();
                if (line == string.Empty || line[0] == '#')
                {
                    continue;
                }
                // For example, "W : Shader" masks every warning that begins with "Shader".
                if (line.StartsWith("W : "))
                {
                    _warningMask.Add(line.Substring(4).Trim());
                }
                else if (line.StartsWith("E : "))
                {
                    _errorMask.Add(line.Substring(4).Trim());
                }
                else
                {
                    _errorMask.Add(line.Trim());
                }
            }
        }
        catch(System.Exception e)
        {
            // A failed load is reported as a warning and leaves whatever prefixes were read before
            // the failure.
            CibaLog.Warning("CibaErrorMask Init fail: " + e.Message, e.StackTrace);
        }
        // Set even after a failure, so Init never tries again.
        _init = true;
    }
    public static bool IsMaskError(string msg)
    {
        for (int i = 0; i < _errorMask.Count; i++)
        {
            if(msg.StartsWith(_errorMask[i]))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsMaskWarning(string msg)
    {
        for (int i = 0; i < _warningMask.Count; i++)
        {
            if (msg.StartsWith(_warningMask[i]))
            {
                return true;
            }
        }
        return false;
    }
    
}
