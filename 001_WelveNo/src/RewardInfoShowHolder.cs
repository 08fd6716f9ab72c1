/*
 * Click handler for a reward grid. Non-part rewards show their description in a text pop-up for 3
 * seconds. Part rewards that carry part data open the part info window instead.
 */
using AlviTec;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RewardGridPanel))]
public class RewardInfoShowHolder : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	private RewardGridPanel grid;

	private OperButtonInfo[] _buttonInfo;

	private void Awake()
	{
		grid = GetComponent<RewardGridPanel>();
		// Empty button array that is passed to every part window this holder opens.
		_buttonInfo = new OperButtonInfo[0];
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (grid.reward == null)
		{
			return;
		}
		if (grid.reward.clazz != RewardClazz.Part)
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			Vector2 popupWorldPoint = CibaPopupWindowHelper.GetPopupWorldPoint(base.transform as RectTransform, new Vector2(0f, 1f), 0f);
			GetComponent<RectTransform>();
			CibaPopupTextWindow.ShowMsg(grid.reward.desc, popupWorldPoint, 3f);
		}
		else
		{
			// This cast relies on every reward of clazz Part being a RewardPart.
			RewardPart rewardPart = (RewardPart)grid.reward;
			if (rewardPart.dataPart != null)
			{
				Vector2 popupWorldPoint = CibaPopupWindowHelper.GetPopupWorldPoint(base.transform as RectTransform, new Vector2(0f, 1f), 0f);
				var cibaPopupWindow = PartInfoPopupWindow.Show(popupWorldPoint, true);
				cibaPopupWindow.Show(rewardPart.dataPart, null, _buttonInfo, PartInfoShowFlag.None);
			}
		}
	}
}
