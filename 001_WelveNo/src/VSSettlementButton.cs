using WelveNo;
using UnityEngine;
using UnityEngine.UI;

public class VSSettlementButton : MonoBehaviour
{
	/// <summary>
	/// Dirty flag: Update does nothing until it is set, then clears it after one refresh.
	/// </summary>
	private bool renew;

	public Text text;

	public GameObject goTodo;

	private Color _colorOldLight;

	private Color _colorOldText;

	private void Awake()
	{
		if (text != null)
		{
			_colorOldText = text.color;
		}
		renew = true;
	}

	private void OnEnable()
	{
		renew = true;
	}

	public void Renew()
	{
		renew = true;
	}

	private void Update()
	{
		if (renew)
		{
			if (!VSWorldData.settlement.HasSettlement())
			{
				GetComponent<Button>().interactable = false;
				text.color = Color.gray;
				renew = false;
				goTodo.SetActive(value: false);
				return;
			}
			GetComponent<Button>().interactable = true;
			text.color = _colorOldText;
			goTodo.SetActive(value: true);
			if (VSWorldData.settlement.HasMoneyAmount())
			{
				goTodo.GetComponent<Image>().enabled = true;
				goTodo.transform.GetChild(0).gameObject.SetActive(value: true);
				// Checking for running tweens stops repeated refreshes from stacking another
				// endless rotation.
				if (iTween.Count(goTodo.transform.GetChild(0).gameObject) == 0)
				{
					iTween.RotateAdd(goTodo.transform.GetChild(0).gameObject, iTween.Hash("z", 360, "time", 4f, "looptype", iTween.LoopType.loop, "space", Space.Self, "ignoretimescale", true, "easetype", iTween.EaseType.linear));
				}
				if (text != null)
				{
					text.color = Color.yellow * 0.9f;
				}
			}
			else
			{
				goTodo.GetComponent<Image>().enabled = false;
				goTodo.transform.GetChild(0).gameObject.SetActive(value: false);
				if (text != null)
				{
					text.color = _colorOldText;
				}
			}
			renew = false;
		}
	}
}
