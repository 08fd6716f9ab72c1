/*
 * Forwards its per-frame Update to one assignable onUpdate callback, so a child can run per-frame
 * logic even while the child itself is inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbySideButtonGroupPanel : MonoBehaviour
{
	public Action onUpdate;

	private void Awake()
	{
	}

	private void Update()
	{
		if (onUpdate != null)
		{
			onUpdate();
		}
	}
}
