/*
 * Keeps a short queue of text lines, each with an optional colour, and renders them as rich text.
 * Add appends the newest line at the end. Update ages every line by the frame time, drops those
 * whose time has run out, then removes the oldest until at most maxLine remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class CibaTextList : MonoBehaviour
{

    /// <summary>
    /// Each new line starts with this many seconds before it expires.
    /// </summary>
    public float duration = 3;
    /// <summary>
    /// Trimming happens only in Update, so between updates the list can hold more lines than this.
    /// </summary>
    public int maxLine = 10;
    class Line
    {
        public string text;
        public float timer;
        public bool colorful;
        public Color color;
    }
    LinkedList<Line> lines = new LinkedList<Line>();
    public void Add(string text)
    {
        Line line = new Line();
        line.text = text;
        line.timer = duration;
        line.colorful = false;
        lines.AddLast(line);
    }
    public void Add(string text, Color color)
    {
        Line line = new Line();
        line.text = text;
        line.timer = duration;
        line.colorful = true;
        line.color = color;
        lines.AddLast(line);
    }
    /// <summary>
    /// convert a interger to color
    /// for example: 0xAABBCCDD is correspond to Color:0xAA,0XBB,0XCC,0XDD -- format is RGBA
    /// </summary>
    public static Color HexToColor(int hex)
    {
        // For example, 0xFF0000FF gives r=1, g=0, b=0, a=1. The & 0xFF masks keep this correct
        // even when a top byte above 0x7F makes the int negative.
        float r = ((hex >> 24) & 0xFF) / 255.0f;
        float g = ((hex >> 16) & 0xFF) / 255.0f;
        float b = ((hex >> 8) & 0xFF) / 255.0f;
        float a = ((hex >> 0) & 0xFF) / 255.0f;
        return new Color(r, g, b, a);
    }
    public static Color HexStrToColor(string hex)
    {
        // An eight-digit hex string whose top digit is 8 or more parses to a negative int, which
        // HexToColor still splits correctly.
        int i = int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
        return HexToColor(i);
    }
    public static string ColorToHexStr(Color c)
    {
        Color32 c32 = c;
        // Color32 scales each channel to 0–255, and the four bytes are packed as RRGGBBAA and
        // printed as eight uppercase hex digits; pure red gives "FF0000FF".
        return string.Format("{0:X8}", ((c32.r << 24) | (c32.g << 16) | (c32.b << 8) | c32.a));
    }
    public string ToRichText()
    {
        var li = lines.First;
        string text = string.Empty;
        while (li != null)
        {
            if (li.Value.colorful)
            {
                // Coloured lines end with "\n", uncoloured ones with Environment.NewLine.
                text = text + "<color=#" + ColorToHexStr(li.Value.color) + ">" + li.Value.text + "</color>\n";
            }
            else
            {
                text = text + li.Value.text + System.Environment.NewLine;
            }
            li = li.Next;
        }
        return text;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        var li = lines.First;
        while (li != null)
        {
            li.Value.timer -= Time.deltaTime;
            if (li.Value.timer < 0)
            {
                // Next is saved before Remove because a removed node no longer links to the rest
                // of the list.
                var t = li.Next;
                lines.Remove(li);
                li = t;
            }
            else
            {
                li = li.Next;
            }
        }
        // Removes from the front, so the oldest lines go first.
        while (lines.Count > maxLine)
        {
            lines.RemoveFirst();
        }
    }
}
