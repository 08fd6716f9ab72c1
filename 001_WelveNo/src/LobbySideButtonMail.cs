/*
 * Mail side button that keeps itself active only while VSWorldData reports new mail, and opens the
 * Mail page on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbySideButtonMail : MonoBehaviour
{
	public LobbySideButtonGroupPanel panelButtonGroup;

	private void Awake()
	{
		if (panelButtonGroup == null)
		{
			panelButtonGroup = GetComponentInParent<LobbySideButtonGroupPanel>();
		}
		if (panelButtonGroup != null)
		{
			// The check is registered on the parent because an inactive GameObject gets no Update
			// of its own and could never turn itself back on. The assignment replaces any earlier
			// handler.
			panelButtonGroup.onUpdate = OnUpdateAlways;
		}

		GetComponent<Button>().onClick.AddListener(OnClick);
	}
	private void OnUpdateAlways()
	{
		if (VSWorldData.HasNewMail())
		{
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}
		}
		else
		{
			if (gameObject.activeSelf)
			{
				gameObject.SetActive(false);
			}
		}
	}

	private void OnClick()
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse, 1f);

		VSLobbyMain.instance.ui.pageManager.Show("Mail", null);
	}
}
