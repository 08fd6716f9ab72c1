/*
 * Color helpers that use 32-bit RRGGBBAA values. HexToColor reads one byte per channel, so
 * FF8000FF gives r 1, g about 0.5, b 0, a 1. ColorToHexStr writes eight uppercase hex digits with
 * no '#', which HexStrToColor reads back.
 */
using System;
using UnityEngine;
using System.Globalization;

public static class CibaColor
{
	public static Color Alpha(this Color c, float a)
	{
		return new Color(c.r,c.g,c.b,a);	
	}

    public static Color HexToColor(int hex)
    {
        return new Color(((hex >> 24) & 255) / 255.0f, 
                        ((hex >> 16) & 255) / 255.0f, 
                        ((hex >> 8) & 255) / 255.0f, 
                        ((hex) & 255) / 255.0f);

    }

    public static Color HexStrToColor(string hex)
    {
        int _hex = System.Int32.Parse(hex, NumberStyles.AllowHexSpecifier);
        return HexToColor(_hex);
    }

    public static string ColorToHexStr(this Color c)
    {
        Color32 _32 = c;
        string str = string.Format("{0:X8}", (_32.r << 24) | (_32.g << 16) | (_32.b << 8) | (_32.a));
        return str;
    }
}
