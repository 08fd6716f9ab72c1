/*
 * Button that jumps to the Defence layer and then clicks the Body part slots found under the given
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AlviTec;
using WelveNo;
using DG.Tweening;

public class VSUnitEditorUnitMainLevelUpButton : MonoBehaviour
{
	public Transform defencePartSlotList;

	private int maxLevelAdd = 1;

    void Awake()
    {
		GetComponent<CibaNetButton>().AddListener(OnClick);
    }

	void OnEnable()
	{
	}

	void Start()
	{
	}

	void OnClick(CibaButton button)
	{
		// The callback runs 0.25 s after the click, unaffected by timeScale, when the synchronous
		// layer switch below has already finished.
		DOVirtual.DelayedCall(0.25f, () =>
			{
				for(int i = 0; i < defencePartSlotList.childCount; i++)
				{
					var slot = defencePartSlotList.GetChild(i).GetComponent<VSUnitEditorUnitSlot>();
					// Skips children without a slot component, without a button, or with an empty
					// button.
					if(slot != null && slot.partButton != null && slot.partButton.partData != null)
					{
						if(slot.partButton.partData.type == PartType.Body)
						{
							slot.partButton.ManualClick();
						}
					}
				}
			}).SetUpdate(true);

		VSUnitEditorUIEvent.SlotLayerChange(SlotLayer.Defence);
	}
}
