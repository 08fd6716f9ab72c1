/*
 * Part slot: Get reads the held DataPart, Take removes it, and Put places one.
 */
using UnityEngine;

public interface IPartSlot
{
	DataPart Get();
	void Take();
	void Put(DataPart partData);
}
