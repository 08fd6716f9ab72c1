/*
 * Anything whose colour can be set from a single Color value.
 */
using UnityEngine;

public interface ISetColor
{
	void SetColor(Color color);
}
