/*
 * Changes only a Text's alpha; Color is a struct, so it is written back.
 */
using UnityEngine.UI;

namespace CString
{
	public class CStringUtil
	{
		public static void SetAlphaForText(Text text, float alpha)
		{
			var c = text.color;
			c.a = alpha;
			text.color = c;
		}
	}
}
