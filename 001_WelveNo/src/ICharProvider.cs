/*
 * Supplies the level, star, potential, quality and name of a characteristic source.
 */
using UnityEngine;

public interface ICharProvider
{
	int GetLevel();
	int GetStar();
	int GetPotential();
	string GetCharProviderName();
    int GetQuality();
}
