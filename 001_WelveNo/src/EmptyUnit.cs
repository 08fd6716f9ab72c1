/*
 * Makes a unit with no model, zero power and score, and Recalc and SetLevel that do nothing; Init
 * names it, readies an empty Part with its own characteristics list, then calls Valid.
 */
using UnityEngine;

/// <summary>
///     没有模型和零件的单位: 环境事件的施放者、巡航战的空基地
/// </summary>
public class EmptyUnit : Unit
{
    public override Model model
    {
        get { return null; }
    }

    public override int powerSupply
    {
        get { return 0; }
        set { }
    }

    public override int score
    {
        get { return 0; }
    }

    public override void Recalc()
    {
    }

    public override void SetLevel(int level, int star, bool recalc = true)
    {
    }

    public void Init(PlayerData player, string nameIn)
    {
        unitClass = UnitClass.Empty;
        this.player = player;
        unitName = nameIn;
        name = nameIn;

        var part = GetComponent<Part>();
        // An existing Part is reused rather than a second one being added.
        if (part == null)
        {
            part = gameObject.AddComponent<Part>();
        }
        part.InitEmpty();
        part.charList = new CharacteristicsList(part, true);

        Valid();
    }
}
