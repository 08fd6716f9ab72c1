/*
 * Forwards each Effect call to every SpriteColor found under this object in Awake: Init recolours
 * them, Play shows them and Stop hides them.
 */
using UnityEngine;

public class Light2Effect : Effect
{
	private SpriteColor[] lights;

	private void Awake()
	{
		lights = GetComponentsInChildren<SpriteColor>();
	}

	public override void Init(Color color)
	{
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].SetColor(color);
		}
	}

	public override void Stop()
	{
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].Hide();
		}
	}

	public override void Play()
	{
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].Show();
		}
	}
}
