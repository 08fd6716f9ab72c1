// Stand-in for the EmojiText plug-in (EmojiText.Taurus): the sprite assets of inline icons, and
// InlineText, a Text with clickable links. Nothing is laid out or drawn, so no link is ever hit and
// OnHrefClick is only kept for its listeners.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EmojiText.Taurus
{
	/// <summary>An asset of icon sprites, grouped by tag.</summary>
	public class SpriteAsset : ScriptableObject
	{
		public int Id;
		public List<SpriteInforGroup> ListSpriteGroup = new List<SpriteInforGroup>();
	}

	/// <summary>The sprites of one icon, named by its tag.</summary>
	[Serializable]
	public class SpriteInforGroup
	{
		public string Tag = string.Empty;
	}

	public class InlineText : Text
	{
		/// <summary>A click on a link: the link's name, its text, and the click.</summary>
		[Serializable]
		public class HrefClickEvent : UnityEvent<string, string, PointerEventData>
		{
		}

		public HrefClickEvent OnHrefClick = new HrefClickEvent();
	}
}
