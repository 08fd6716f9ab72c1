/*
 * Highlights the tech entry point while unspent talent points remain. When renew is set, on enable
 * or through MC_Renew, Update shows the Image and first child, spins that child, and tints light
 * and text yellow. Otherwise it hides them and restores the colors saved in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSTechToDo : MonoBehaviour
{
	public Image light;

	public Text text;

	private Color _colorOldLight;

	private Color _colorOldText;

	private bool renew;

	private void Awake()
	{
		if (text != null)
		{
			_colorOldText = text.color;
		}
		if (light != null)
		{
			_colorOldLight = light.color;
		}
	}

	private void OnEnable()
	{
		renew = true;
	}

	public void MC_Renew()
	{
		renew = true;
	}

	private void Update()
	{
		if (!renew)
		{
			return;
		}
		if ((int)VSWorldData.talentTech.techPointLeft > 0)
		{
			GetComponent<Image>().enabled = true;
			base.transform.GetChild(0).gameObject.SetActive(value: true);
			// Starts the spin only when no iTween is running on the child, so repeated renews
			// don't stack rotations.
			if (iTween.Count(base.transform.GetChild(0).gameObject) == 0)
			{
				iTween.RotateAdd(base.transform.GetChild(0).gameObject, iTween.Hash("z", 360, "time", 4f, "looptype", iTween.LoopType.loop, "space", Space.Self, "ignoretimescale", true, "easetype", iTween.EaseType.linear));
			}
			if (light != null)
			{
				light.color = Color.yellow;
			}
			if (text != null)
			{
				text.color = Color.yellow * 0.9f;
			}
		}
		else
		{
			GetComponent<Image>().enabled = false;
			base.transform.GetChild(0).gameObject.SetActive(value: false);
			if (light != null)
			{
				light.color = _colorOldLight;
			}
			if (text != null)
			{
				text.color = _colorOldText;
			}
		}
		renew = false;
	}
}
