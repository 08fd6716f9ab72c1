/*
 * Supplies level and star, plus the given part's potential, quality and name, to a
 * CharacteristicsList built over this object; without a part those read as 0 and an empty string.
 * ApplyGlobalChar looks up the player's global characteristics by name and applies each one to
 * charList, and does nothing when the player has no global chars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VirtualPartProperty : IPartProperty, ICharProvider
{
    public VirtualPartProperty(int level, int star, Part part = null)
    {
        this.level = level;
        this.star = star;
        this.part = part;

        charList = new CharacteristicsList(this, true);
    }

    public int star
    {
        get;
        set;
    }

    public int level
    {
        get;
        set;
    }

    public Part part
    {
        get;
        set;
    }

    public CharacteristicsList charList
    {
        get;
        set;
    }

    public int GetLevel()
    {
        return level;
    }

    public int GetStar()
    {
        return star;
    }

    public int GetPotential()
    {
        return part != null ? part.dataPart.potential : 0;
    }

    public string GetCharProviderName()
    {
        return part != null ? part.name : String.Empty;
    }

    public int GetQuality()
    {
        return part != null ? part.dataPart.quality : 0;
    }

    public void ApplyGlobalChar(PlayerData player, string name)
    {
        PlayerGlobalChars globalChar = player.globalChars;
        if (globalChar == null)
        {
            return;
        }
        List<Characteristic> cs = globalChar.FindUnitNameChars(name);
        for (int i = 0; i < cs.Count; i++)
        {
            Characteristic c = cs[i];
            charList.ApplyFromOther(c);
        }
    }
}
