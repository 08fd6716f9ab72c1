/*
 * Driver slot: Get returns a DataDriver, while Put accepts a VS2GenericSource.
 */
using UnityEngine;

public interface IVS2DriverSlot
{
	DataDriver Get();
	void Take();
	void Put(VS2GenericSource partData);
}
