/*
 * Lets a page scene hand its world object to LobbyPagePanel.
 */
using UnityEngine;


public class LobbyPageSceneBridge: MonoBehaviour
{
    public GameObject goWorldObject;
}
