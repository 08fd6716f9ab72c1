/*
 * On start, hides every object in the debug and dev arrays and shows every object in the release
 * array, so only the release set stays visible.
 */
using UnityEngine;

public class DebugPanelSelector : MonoBehaviour
{
	public GameObject[] debugMode;

	public GameObject[] releaseMode;

	public GameObject[] devMode;

	private void Start()
	{
		for (int i = 0; i < debugMode.Length; i++)
		{
			debugMode[i].SetActive(value: false);
		}
		for (int j = 0; j < releaseMode.Length; j++)
		{
			releaseMode[j].SetActive(value: true);
		}
		for (int k = 0; k < devMode.Length; k++)
		{
			devMode[k].SetActive(value: false);
		}
	}
}
