/*
 * Scene UI root: Awake stores this component in the static instance, and SceneInit forwards to its
 * LobbyPageManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class VSLobbyUI : MonoBehaviour
{
    public static VSLobbyUI instance;

    public LobbyPageManager pageManager;

    public RectTransform rootUI;

    public void SceneInit()
    {
        pageManager.SceneInit();
    }

    void Awake()
    {
        instance = this;
    }
}
