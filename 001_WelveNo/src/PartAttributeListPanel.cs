/*
 * Lays out a part's attribute and characteristic rows as pooled text items under this transform.
 * Show rebuilds every child from the PartInfoCollector when the part changes or reload is set. For
 * the same part, it instead rewrites the text of the existing children in the order they were
 * created. Both paths use one row order: each attribute, then for each characteristic block a
 * title row and its entries. The "Other" block is capped at eight entries plus a summary row.
 */
using UnityEngine;
using UnityEngine.UI;
using EmojiText.Taurus;

public class PartAttributeListPanel : MonoBehaviour
{
	public GameObject prefabPartAttributeItem;
	public GameObject prefabPartAttrIconsItem;
	public GameObject prefabCharTitleItem;

	private Part _part;

	public PartAttributeListPanel()
	{
	}

	void Awake()
	{
	}

	void OnDisable()
	{
		// clear text for negative effect.
		for (int i = 0; i < transform.childCount; ++i)
		{
			// Only children carrying an InlineText are blanked; plain Text rows keep their
			// content.
			InlineText emojiText = transform.GetChild(i).GetComponent<InlineText>();
			if (emojiText != null)
			{
				emojiText.text = " ";
			}
		}
	}

	public void Show(PartInfoCollector partInfoText, Part part, bool reload)
	{
		if (part == _part && !reload)
		{
			// This path writes to children by a running index, so it assumes the collector yields
			// the same rows, in the same number and order, as the rebuild that created them.
			int childIndex = 0;
			for (int i = 0; i < partInfoText.attrList.Count; ++i)
			{
				transform.GetChild(childIndex++).GetComponent<Text>().text = partInfoText.attrList[i].ToTextString();
			}
			for (int i = 0; i < partInfoText.charList.Count; ++i)
			{
				CharInfoBlock charBlock = partInfoText.charList[i];
				transform.GetChild(childIndex++).GetComponent<Text>().text = charBlock.TitleTextString();
				if (charBlock.key == "Other")
				{
					// Example: an "Other" block with count 11 fills 8 rows and adds one summary
					// row formatted with 11; with count 5 it fills 5 rows and adds no summary.
					int maxCount = Mathf.Min(8, charBlock.count);
					for (int j = 0; j < maxCount; ++j)
					{
						transform.GetChild(childIndex++).GetComponent<Text>().text = charBlock.ToTextString(j);
					}
					if (maxCount < charBlock.count)
					{
						transform.GetChild(childIndex++).GetComponent<Text>().text = CibaLocalization.FormatType("CharMisc", "OtherSummaryTextFormat", new object[] { charBlock.count });
					}
				}
				else
				{
					for (int j = 0; j < charBlock.count; ++j)
					{
						transform.GetChild(childIndex++).GetComponent<Text>().text = charBlock.ToTextString(j);
					}
				}
			}
		}
		else
		{
			_part = part;
			// Child 0 is freed on every pass, so the loop ends only once Free has taken each child
			// out from under this transform.
			while (transform.childCount > 0)
			{
				CibaGameObjectPool.Free(transform.GetChild(0).gameObject);
			}
			transform.DetachChildren();

			for (int i = 0; i < partInfoText.attrList.Count; ++i)
			{
				// Icon attributes use their own prefab; every other attribute and all
				// characteristic entries use the plain attribute item.
				GameObject prefab = partInfoText.attrList[i] is PartAttributeIcon ? prefabPartAttrIconsItem : prefabPartAttributeItem;

				GameObject item = CibaGameObjectPool.Get(prefab);
				item.transform.SetParent(transform);
				// SetParent keeps the world transform by default, so the local scale is reset to
				// one after reparenting.
				item.transform.localScale = Vector3.one;
				item.GetComponent<Text>().text = partInfoText.attrList[i].ToTextString();
			}


			for (int i = 0; i < partInfoText.charList.Count; ++i)
			{
				CharInfoBlock charBlock = partInfoText.charList[i];

				GameObject titleItem = CibaGameObjectPool.Get(prefabCharTitleItem);
				titleItem.transform.SetParent(transform);
				titleItem.transform.localScale = Vector3.one;
				titleItem.GetComponent<Text>().text = charBlock.TitleTextString();

				if (charBlock.key == "Other")
				{
					// Item other, ignore while too much.
					int maxCount = Mathf.Min(8, charBlock.count);
					for (int j = 0; j < maxCount; ++j)
					{
						GameObject item = CibaGameObjectPool.Get(prefabPartAttributeItem);
						item.transform.SetParent(transform);
						item.transform.localScale = Vector3.one;
						item.GetComponent<Text>().text = charBlock.ToTextString(j);
					}

					if (maxCount < charBlock.count)
					{
						GameObject item = CibaGameObjectPool.Get(prefabPartAttributeItem);
						item.transform.SetParent(transform);
						item.transform.localScale = Vector3.one;
						item.GetComponent<Text>().text = CibaLocalization.FormatType("CharMisc", "OtherSummaryTextFormat", new object[] { charBlock.count });
					}
				}
				else
				{
					for (int j = 0; j < charBlock.count; ++j)
					{
						GameObject item = CibaGameObjectPool.Get(prefabPartAttributeItem);
						item.transform.SetParent(transform);
						item.transform.localScale = Vector3.one;
						item.GetComponent<Text>().text = charBlock.ToTextString(j);
					}
				}
			}
		}
	}

}
