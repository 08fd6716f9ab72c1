/*
 * Checks and applies the use of a player item triggered from a network button.
 */
using UnityEngine;

public interface IPlayerItemUse
{
	void Use(WelveNo.CibaNetButton button);
	bool UseCheck(WelveNo.CibaNetButton button);
}
