/*
 * Formats attribute numbers for display, rounding to 1, 2 or 3 decimals or truncating to int. The
 * Highlight helpers wrap text in Unity rich-text color tags. The (total, add) overloads build a
 * total followed by a highlighted bonus.
 */
using System;
using UnityEngine;

public static class AttributeValueFmt
{
	public static float F(float v)
	{
		// Math.Round on a double rounds half to even, so 0.25 at one decimal becomes 0.2.
		return (float)Math.Round((double)v, 1);
	}

	public static float F2(float v)
	{
		return (float)Math.Round((double)v, 2);
	}

	public static float F3(float v)
	{
		return (float)Math.Round((double)v, 3);
	}

	/// <summary>
	/// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
	/// </summary>
	public static int I(float v)
	{
		return (int)v;
	}

	public static string Int(float v)
	{
		return ((int)v).ToString();
	}

	public static string Int(int v)
	{
		return v.ToString();
	}

	public static string IntAddOnly(int add)
	{
		// Zero or negative values produce an empty string, so nothing is shown without a bonus.
		if (add > 0)
		{
			return AttributeValueFmt.Highlight("(+" + add + ")");
		}
		return string.Empty;
	}

	public static string Float(float v)
	{
		// string.Format uses the current culture, so the decimal separator may be a comma.
		return string.Format("{0}", Math.Round((double)v, 1));
	}

	public static string Float2(float v)
	{
		return string.Format("{0}", Math.Round((double)v, 2));
	}

	public static string Float3(float v)
	{
		return string.Format("{0}", Math.Round((double)v, 3));
	}

	public static string FloatAddOnly(float add)
	{
		if (add > 0f)
		{
			return AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Float(add) + ")");
		}
		return string.Empty;
	}

	public static string Float2AddOnly(float add)
	{
		if (add > 0f)
		{
			return AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Float2(add) + ")");
		}
		return string.Empty;
	}

	public static string Float3AddOnly(float add)
	{
		if (add > 0f)
		{
			return AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Float3(add) + ")");
		}
		return string.Empty;
	}

	/// <summary>
	/// The value is not scaled: 12.345 gives "12.3%", so twelve percent must be passed as 12.
	/// </summary>
	public static string Percent(float v)
	{
		return string.Format("{0}%", Math.Round((double)v, 1));
	}

	public static string PercentAddOnly(float add)
	{
		if (add > 0f)
		{
			return AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Percent(add) + ")");
		}
		return string.Empty;
	}

	public static string Highlight(string text)
	{
		return "<color=#00DA00FF>" + text + "</color>";
	}

	public static string Highlight2(string text)
	{
		return "<color=#A8FAFDFF>" + text + "</color>";
	}

	public static string Highlight3(string text)
	{
		return "<color=#E7E780FF>" + text + "</color>";
	}

	public static string Highlight_Bright3(string text)
	{
		return "<color=#FFFF00FF>" + text + "</color>";
	}

	/// <summary>
	/// A zero total prints a plain "0", even with a bonus. When total equals add within 1e-5, the
	/// whole value is highlighted as pure bonus. Otherwise the total is followed by a highlighted
	/// "(+add)" only when add is positive. Example: total 12.34 with add 2 gives "12.3" and then a
	/// highlighted "(+2)".
	/// </summary>
	public static string Float(float total, float add)
	{
		if (total == 0f)
		{
			return "0";
		}
		if (Mathf.Abs(total - add) < 1E-05f)
		{
			return AttributeValueFmt.Highlight(AttributeValueFmt.Float(add));
		}
		string text = AttributeValueFmt.Float(total);
		if (add > 0f)
		{
			text = text + AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Float(add) + ")");
		}
		return text;
	}

	public static string Float2(float total, float add)
	{
		if (total == 0f)
		{
			return "0";
		}
		if (Mathf.Abs(total - add) < 1E-05f)
		{
			return AttributeValueFmt.Highlight(AttributeValueFmt.Float2(add));
		}
		string text = AttributeValueFmt.Float2(total);
		if (add > 0f)
		{
			text = text + AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Float2(add) + ")");
		}
		return text;
	}

	public static string Float3(float total, float add)
	{
		if (total == 0f)
		{
			return "0";
		}
		if (Mathf.Abs(total - add) < 1E-05f)
		{
			return AttributeValueFmt.Highlight(AttributeValueFmt.Float3(add));
		}
		string text = AttributeValueFmt.Float3(total);
		if (add > 0f)
		{
			text = text + AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Float3(add) + ")");
		}
		return text;
	}

	/// <summary>
	/// Shows a positive add as a highlighted "(-add)", with no zero or equality special cases.
	/// </summary>
	public static string FloatSub(float total, float add)
	{
		string text = AttributeValueFmt.Float(total);
		if (add > 0f)
		{
			text = text + AttributeValueFmt.Highlight("(-" + AttributeValueFmt.Float(add) + ")");
		}
		return text;
	}

	public static string Int(float total, float add)
	{
		if (total == 0f)
		{
			return "0";
		}
		if (Mathf.Abs(total - add) < 1E-05f)
		{
			return AttributeValueFmt.Highlight(AttributeValueFmt.Int(add));
		}
		string text = AttributeValueFmt.Int(total);
		// The bonus is tested after truncation, so an add of 0.5 shows no suffix.
		if ((int)add > 0)
		{
			text = text + AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Int(add) + ")");
		}
		return text;
	}

	public static string Int(int total, int add)
	{
		if (total == 0)
		{
			return "0";
		}
		// Integer overload compares exactly rather than with a tolerance.
		if (total - add == 0)
		{
			return AttributeValueFmt.Highlight(AttributeValueFmt.Int(add));
		}
		string text = AttributeValueFmt.Int(total);
		if (add > 0)
		{
			text = text + AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Int(add) + ")");
		}
		return text;
	}

	public static string Percent(float total, float add)
	{
		if (total == 0f)
		{
			return "0%";
		}
		if (Mathf.Abs(total - add) < 1E-05f)
		{
			return AttributeValueFmt.Highlight(AttributeValueFmt.Percent(add));
		}
		string text = AttributeValueFmt.Percent(total);
		if (add > 0f)
		{
			text = text + AttributeValueFmt.Highlight("(+" + AttributeValueFmt.Percent(add) + ")");
		}
		return text;
	}
}
