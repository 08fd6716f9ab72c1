/*
 * Lobby page for one chapter of the world map. On show it resets the world object, makes the
 * chapter's camera current, rebuilds the main-label buttons and focuses the camera. On hide or
 * destroy it saves that camera's position for this chapter. The camera comes from a
 * VSChapterSceneBridge through ApplyFromBridge, so that call must happen before Show. When opened
 * with a mission, the camera focuses on the chain's final mission, and the BattleInfo sub-label
 * also opens the battle info window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSChapterPage : LobbyPagePanel
{
	public const string SubLabel_BattleInfo = "BattleInfo";

	public int chapterId; // 1/2/3

	[HideInInspector]
	public VSWorldMapCamera worldCamera;

	protected override void ApplyFromBridge(LobbyPageSceneBridge bridge)
	{
		var chapterBridge = bridge as VSChapterSceneBridge;

		worldCamera = chapterBridge.worldCamera;

		base.ApplyFromBridge(bridge);
	}

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		inPageInitShow = true;

		ClearSubWindowBackupStack();
		_ShowPageGO();

		goWorldObject.transform.localPosition = Vector3.zero;
		worldCamera.GetComponent<VSWorldMapCameraScreenAdjust>().Init();
		worldCamera.SetCurrent();
		Time.timeScale = 1;

		// 清理后重建 MainLabel 的按钮列表
		mainLabelButtonInfo.Clear();
		MainLabelAddGoBack();

		// 确保选择角色列表等 UI 正确初始化
		GlobalPlayer.InitDefault();

		// 根据关卡跳到第几章，如果是前往难度1第一关，那么镜头调整到第一章。这是进入章节的第一次对焦

		if(data != null)
		{
			// 从入口或关卡胜利点击继续进入章节页，并将镜头对焦到某个关卡
			var info = (BattleEnterInfo)data;
			if(info.mode == VSGameMode.Mission && info.id >= 1)
			{
				// 镜头置于 mission 对饮最近的一个
				var endId = VSUtils.GetFinalMission(info.id);
				var m = CibaTransformFind.FindChild(goWorldObject.transform, endId.ToString());
				// If no child is named after the final mission id, the camera falls back to the
				// chapter's default focus.
				if(m != null)
				{
					worldCamera.ChapterFirstFocus(chapterId, true, m.position);
				}
				else
				{
					worldCamera.ChapterFirstFocus(chapterId, false, Vector3.zero);
				}

				if(subLabel == SubLabel_BattleInfo)
				{
					subWindow = "";
					this.data = data;
					_ShowDefaultPageUI();

					// 如果只是根据之前的结构直接显示子界面的话可能会被其他界面覆盖掉，因此要添加延迟显示
					if(newOpenOrGoBack)
					{
						FullScreenBlockController.instance.inputBlock.Show();
					    DOVirtual.DelayedCall(1.25f, () =>
					    {
					    	FullScreenBlockController.instance.inputBlock.Hide();
					    	VSMsgBoxBattleInfo.ShowSubWindow(info);
					    });
					}
					else
					{
						VSMsgBoxBattleInfo.ShowSubWindow(info);
					}
				}
				else
				{
					subWindow = "";
					this.data = data;
					_ShowDefaultPageUI();
				}
			}
			else
			{
				worldCamera.ChapterFirstFocus(chapterId, false, Vector3.zero);

				subWindow = "";
				this.data = null;
				_ShowDefaultPageUI();
			}
		}
		else
		{
			worldCamera.ChapterFirstFocus(chapterId, false, Vector3.zero);

			subWindow = "";
			this.data = null;
			_ShowDefaultPageUI();
		}

		inPageInitShow = false;
	}

	public override void Hide()
	{
		base.Hide();

		if(worldCamera != null) {
			worldCamera.SaveCameraPos(chapterId);
			// Clearing the reference stops OnDestroy from saving the position a second time after
			// a hide.
			worldCamera = null;
		}
	}

	public void OnDestroy()
	{
		// goWorldObject 掌管了Destroy的权利
		if(worldCamera != null)
		{
			worldCamera.SaveCameraPos(chapterId);
		}
	}
}
