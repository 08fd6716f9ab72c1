/*
 * Describes one reward: class, name, quality and amount, kept in CibaTP wrappers behind
 * serializable properties, plus a part mode and a part type. TP_Check and Clone work on those
 * wrappers.
 */
using UnityEngine;

using System.Xml.Serialization;

public class InfoReward : ICibaTPCheckable
{
    /// <summary>
    /// Quality starts at 1.
    /// </summary>
    private CibaTPInt _quality = new CibaTPInt(1, "InfoReward.quality");
    private CibaTPInt _amount = new CibaTPInt("InfoReward.amount");
    private CibaTPEnum<RewardClazz> _clazz = new CibaTPEnum<RewardClazz>("InfoReward.clazz");
    private CibaTPString _name = new CibaTPString("InfoReward.name");

    [XmlAttributeAttribute("class")]
    public RewardClazz clazz { get { return _clazz.value; } set { _clazz.value = value; } }
    [XmlAttributeAttribute]
    public string name { get { return _name.value; } set { _name.value = value; } }
    [XmlAttributeAttribute]
    public int quality { get { return _quality.value; } set { _quality.value = value; } }
    [XmlAttributeAttribute]
    public int amount { get { return _amount.value; } set { _amount.value = value; } }

    [XmlAttributeAttribute]
    public RewardPartMode partMode;
    [XmlAttributeAttribute]
    public PartRType partRType = PartRType._Error;

    public InfoReward()
    {
    }

    public void TP_Check()
    {
        // Does nothing unless CibaTPProtector.tamperProofing is set.
        if (!CibaTPProtector.tamperProofing)
        {
            return;
        }

        _quality.TP_Check();
        _amount.TP_Check();
        _clazz.TP_Check();
        _name.TP_Check();
    }

    public InfoReward Clone()
    {
        // Builds new wrappers and copies the current values into them, so the copy shares no
        // wrapper with this reward.
        var copy = new InfoReward();
        copy._quality.value = this.quality;
        copy._amount.value = this.amount;
        copy._clazz.value = this.clazz;
        copy._name.value = this.name;
        copy.partMode = this.partMode;
        copy.partRType = this.partRType;

        return copy;
    }
}
