/*
 * Rebuilds the panel's operation buttons: every current child is returned to the pool, then one
 * pooled PartInfoOperButton is added and shown per OperButtonInfo; a null array leaves the list
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartInfoOperButtonList : MonoBehaviour
{
	public GameObject prefabPartOperButton;

	Color _orginTitleColor = Color.white;


	void Awake()
	{

	}

	public void Show(PartInfoPanel panelPartInfo, OperButtonInfo[] buttonInfos)
	{
		//Reset old buttons
		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
		}

		if (buttonInfos != null)
		{
			for (int i = 0; i < buttonInfos.Length; ++i)
			{
				GameObject buttonGO = CibaGameObjectPool.Get(prefabPartOperButton);
				buttonGO.transform.SetParent(transform);
				// Local scale is reset because reparenting keeps the world scale.
				buttonGO.transform.localScale = Vector3.one;

				if (buttonGO != null)
				{
					buttonGO.GetComponent<PartInfoOperButton>().Show(panelPartInfo, buttonInfos[i]);
				}
			}
		}
	}
}
