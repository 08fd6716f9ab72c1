/*
 * Opens the Quest page on click, and marks the button's to-do tip when a logged-in player has a
 * completed quest.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbySideButtonQuest : MonoBehaviour
{
	void Awake()
	{
		var todo = gameObject.GetComponentInChildren<ToDoTipsPoint>();
		todo.Show(()=> {
			if (!GameClient.isLoginOK || !VSWorldData.HasQuestComplete())
				return ToDoTipsType.None;

			return ToDoTipsType.Normal;
		});
	
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse, 1f);

		VSLobbyMain.instance.ui.pageManager.Show("Quest", null);
	}
}
