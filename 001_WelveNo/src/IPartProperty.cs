/*
 * Read-only view of a part's star, level, part and characteristic list.
 */
using UnityEngine;

public interface IPartProperty
{
	int star { get; }
	int level { get; }
	Part part { get; }
	CharacteristicsList charList { get; }
}
