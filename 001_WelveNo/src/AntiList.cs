/*
 * Holds a fixed array of eight floats accessed by index, and Copy returns a new instance holding a
 * duplicate of those values.
 */
using System;

public class AntiList
{
	public const int defenceTypeCount = 8;
	public const int damageTypeCount = 14;

	public const int length = 8;
	public float[] antiList = new float[length];

	public float this[int index]
	{
		get
		{
			return antiList[index];
		}
		set
		{
			antiList[index] = value;
		}
	}

	public AntiList Copy()
	{
		var a = new AntiList();
		Array.Copy(antiList, a.antiList, length);
		return a;
	}
}
