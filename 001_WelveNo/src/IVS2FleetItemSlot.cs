/*
 * Fleet item slot holding a VS2GenericSource: Get reads it, Take removes it, Put sets it.
 */
using UnityEngine;

public interface IVS2FleetItemSlot
{
	VS2GenericSource Get();
	void Take();
	void Put(VS2GenericSource partData);
}
