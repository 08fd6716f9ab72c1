/*
 * Carries the chapter's world map camera, which VSChapterPage reads in ApplyFromBridge.
 */
using DG.Tweening;
using UnityEngine;

public class VSChapterSceneBridge : LobbyPageSceneBridge
{
	public VSWorldMapCamera worldCamera;
}
