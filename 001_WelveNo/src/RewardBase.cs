/*
 * Base for rewards that keep amount, quality and name in CibaTP wrappers and derive most display
 * text from the clazz a subclass reports. Each text property branches on clazz. Account and
 * PlayerItem use localization tables named after the clazz, Blueprint goes through
 * InfoGenericUnitResearch, and Part uses PartDefine and core localization. PlayerBaseExp and
 * TopUpPoint use fixed keys. Counts are formatted with CibaAmount, thousand-separated in desc and
 * abbreviated elsewhere, and the sprite properties look up a clazz-specific asset with a generic
 * fallback.
 */
using System;

using UnityEngine;

using DG.Tweening;


public abstract class RewardBase : IReward, ICibaTPCheckable
{
    /// <summary>
    /// Subclasses write through .value, and the getters below read the same wrappers.
    /// </summary>
    protected CibaTPInt _amount = new CibaTPInt("Reward.amount");
    protected CibaTPInt _quality = new CibaTPInt("Reward.quality");
    protected CibaTPString _name = new CibaTPString("Reward.name");

    protected RewardBase() {}

    public virtual int amount { get { return this._amount.value; } }
    public virtual int quality { get { return this._quality.value; } }
    public virtual string name { get { return this._name.value; } }

    /// <summary>
    /// Each subclass returns a fixed value, and every text property below branches on it.
    /// </summary>
    public abstract RewardClazz clazz { get; }
    public virtual Sprite image { get; set; }
    public virtual string userNameText { get; set; }
    public virtual string userOtherInfo { get; set; }
    public virtual bool showDouble { get; set; }

    abstract public void AS_ApplyAdd(JSONObject data);

    /// <summary>
    /// Checks all three wrapped fields; RewardAccount calls this before applying the reward.
    /// </summary>
    public void TP_Check()
    {
        this._amount.TP_Check();
        this._quality.TP_Check();
        this._name.TP_Check();
    }

    /// <summary>
    /// Gives the localized name for the reward's clazz; any clazz not listed here yields an empty
    /// string.
    /// </summary>
    public virtual string nameText
    {
        get
        {
            string text = string.Empty;
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz)
            {
                // The clazz name picks the localization table and the reward name is the key;
                // clazz Account with name Money looks up Money in the Account table.
                text = CibaLocalization.Get(this.clazz.ToString(), this.name);
            }
            else if(RewardClazz.Blueprint == this.clazz)
            {
                text = CibaLocalization.FormatType("Default", "BlueprintFullname", new object[]{InfoGenericUnitResearch.GetNameText(this.name) });
            }
            else if (RewardClazz.Part == this.clazz)
            {
                text = CibaLocalization.Get("Part");
            }
            else if (RewardClazz.PlayerBaseExp == this.clazz)
            {
                text = CibaLocalization.Get("PlayerBaseExp");
            }
            else if (RewardClazz.TopUpPoint == this.clazz)
            {
                text = CibaLocalization.Get("TopUpPoint");
            }
            return text;
        }
    }
    
    /// <summary>
    /// Full amount text for the reward: the localized name inserted into AmountTextFormat, with the
    /// count thousand-separated. Part instead returns its localized description after a leading
    /// newline, and clazz values not listed give an empty string.
    /// </summary>
    public virtual string desc
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "AmountTextFormat");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, CibaLocalization.Get(this.clazz.ToString(), this.name));
                a.ThousandSeparate();
                return a.ToString();
            }
            else if(RewardClazz.Blueprint == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "BlueprintTextFormatFullname");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, InfoGenericUnitResearch.GetNameText(this.name));
                a.ThousandSeparate();
                return a.ToString();
            }
            else if (RewardClazz.Part == this.clazz)
            {
                string art = "\n" + CibaLocalization.GetCore("PartDesc", this.name);
                return art;
            }
            else if (RewardClazz.PlayerBaseExp == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "AmountTextFormat");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, CibaLocalization.Get("PlayerBaseExp"));
                a.ThousandSeparate();
                return a.ToString();
            }
            else if (RewardClazz.TopUpPoint == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "AmountTextFormat");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, CibaLocalization.Get("TopUpPoint"));
                a.ThousandSeparate();
                return a.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Like desc, but the count is abbreviated. For Account, PlayerItem, PlayerBaseExp and
    /// TopUpPoint, userNameText replaces the localized name when it is neither null nor empty.
    /// </summary>
    public virtual string descUser
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "AmountTextFormat");
                string nameText = (null != this.userNameText && this.userNameText != string.Empty)
                    ? this.userNameText
                    : CibaLocalization.Get(this.clazz.ToString(), this.name);
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, nameText);
                a.Abbreviate();
                return a.ToString();
            }
            else if (RewardClazz.Blueprint == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "BlueprintTextFormatFullname");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, InfoGenericUnitResearch.GetNameText(this.name));
                a.Abbreviate();
                return a.ToString();
            }
            else if (RewardClazz.Part == this.clazz)
            {
                // Part text comes from the localization table named by the part's type and is
                // keyed by the part name, with no amount.
                return CibaLocalization.GetCore("" + PartDefine.GetType(this.name), "" + this.name);
            }
            else if (RewardClazz.PlayerBaseExp == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "AmountTextFormat");
                string otherText = (null != this.userNameText && this.userNameText != string.Empty)
                    ? this.userNameText
                    : CibaLocalization.Get("PlayerBaseExp");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, otherText);
                a.Abbreviate();
                return a.ToString();
            }
            else if (RewardClazz.TopUpPoint == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "AmountTextFormat");
                string otherText = (null != this.userNameText && this.userNameText != string.Empty)
                    ? this.userNameText
                    : CibaLocalization.Get("TopUpPoint");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, otherText);
                a.Abbreviate();
                return a.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Puts the inline icon from ConfigInlineIcon in front of the abbreviated count. The icon key
    /// is the reward name for Account and PlayerItem, and a fixed key for the other clazz values.
    /// </summary>
    public virtual string descInlineIcon
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz)
            {
                CibaAmount a = new CibaAmount(this.amount);

                a.Prefix(ConfigInlineIcon.Get(this.name));
                a.Abbreviate();
                return a.ToString();
            }
            else if(RewardClazz.Blueprint == this.clazz)
            {
                CibaAmount a = new CibaAmount(this.amount);

                a.Prefix(ConfigInlineIcon.Get("Blueprint"));
                a.Abbreviate();
                return a.ToString();
            }
            else if (RewardClazz.Part == this.clazz)
            {
                return CibaLocalization.GetCore("" + PartDefine.GetType(this.name), "" + this.name);
            }
            else if (RewardClazz.PlayerBaseExp == this.clazz)
            {
                CibaAmount a = new CibaAmount(this.amount);

                a.Prefix(ConfigInlineIcon.Get("PlayerBaseExp"));
                a.Abbreviate();
                return a.ToString();
            }
            else if (RewardClazz.TopUpPoint == this.clazz)
            {
                CibaAmount a = new CibaAmount(this.amount);

                a.Prefix(ConfigInlineIcon.Get("TopUpPoint"));
                a.Abbreviate();
                return a.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Gives only the abbreviated count, with no name text, for currency-like clazz values;
    /// Blueprint adds its research name through BlueprintTextFormat.
    /// </summary>
    public virtual string shortDesc
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz
                || RewardClazz.PlayerBaseExp == this.clazz || RewardClazz.TopUpPoint == this.clazz)
            {
                CibaAmount a = new CibaAmount(this.amount);
                a.Abbreviate();
                return a.ToString();
            }
            else if(RewardClazz.Blueprint == this.clazz)
            {
                string format = CibaLocalization.Get("Default", "BlueprintTextFormat");
                CibaAmount a = new CibaAmount(this.amount);
                a.TextFormat(format, InfoGenericUnitResearch.GetNameText(this.name));
                a.Abbreviate();
                return a.ToString();
            }
            else if (RewardClazz.Part == this.clazz)
            {
                return CibaLocalization.GetCore("" + PartDefine.GetType(this.name), "" + this.name);
            }
            return string.Empty;
        }
    }

    public virtual string amountStr
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz || RewardClazz.Blueprint == this.clazz
                || RewardClazz.PlayerBaseExp == this.clazz || RewardClazz.TopUpPoint == this.clazz)
            {
                CibaAmount a = new CibaAmount(this.amount);
                a.Abbreviate();
                return a.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Shows the doubled total followed by the base amount, joined as total + "(+" + partial + ")";
    /// amount 5 is rendered from 10 and 5. Part and clazz values not listed get an empty string.
    /// The doubling is plain int math, so an amount above int.MaxValue / 2 overflows.
    /// </summary>
    public virtual string amountStrForDouble
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz || RewardClazz.Blueprint == this.clazz
                || RewardClazz.PlayerBaseExp == this.clazz || RewardClazz.TopUpPoint == this.clazz)
            {
                CibaAmount partial = new CibaAmount(this.amount);
                partial.Abbreviate();

                CibaAmount total = new CibaAmount(this.amount * 2);
                total.Abbreviate();

                return total.ToString() + "(+" + partial.ToString() + ")";
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Like amountStrForDouble, except that Blueprint wraps the combined text in
    /// BlueprintTextFormat and Part returns its localized name.
    /// </summary>
    public virtual string shortDescForDouble
    {
        get
        {
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz
                || RewardClazz.PlayerBaseExp == this.clazz || RewardClazz.TopUpPoint == this.clazz)
            {
                CibaAmount partial = new CibaAmount(this.amount);
                partial.Abbreviate();

                CibaAmount total = new CibaAmount(this.amount * 2);
                total.Abbreviate();

                return total.ToString() + "(+" + partial.ToString() + ")";
            }
            else if (RewardClazz.Blueprint == this.clazz)
            {
                CibaAmount partial = new CibaAmount(this.amount);
                partial.Abbreviate();

                CibaAmount total = new CibaAmount(this.amount * 2);
                total.Abbreviate();

                string formatted = total.ToString() + "(+" + partial.ToString() + ")";

                string format = CibaLocalization.Get("Default", "BlueprintTextFormat");
                return string.Format(format, formatted);
            }
            else if(RewardClazz.Part == this.clazz)
            {
                return CibaLocalization.GetCore("" + PartDefine.GetType(this.name), "" + this.name);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Part rewards use the quality palette and all other rewards use the reward palette. Quality
    /// is used directly as the index, so it must lie inside the chosen array.
    /// </summary>
    public virtual Color qualityColor
    {
        get
        {
            var colors = (RewardClazz.Part != this.clazz) ? Common.rewardColors : Common.qualityColors;
            return colors[this.quality];
        }
    }
    /// <summary>
    /// Starts with desc wrapped in a rich-text color tag of qualityColor plus a newline, then
    /// appends description text for the clazz.
    /// </summary>
    public virtual string infoDesc
    {
        get
        {
            string colorStr = CibaColor.ColorToHexStr(this.qualityColor);
            string ret = "<color=#" + colorStr + ">" + this.desc + "</color>" + "\n";
            if (RewardClazz.Account == this.clazz || RewardClazz.PlayerItem == this.clazz)
            {
                if (RewardClazz.Account == this.clazz)
                {
                    // Account and PlayerItem read their description from the Text locale, keyed by
                    // the reward name.
                    ret += CibaLocalization.Get(LocaleType.Text, "AccountDesc", this.name);
                }
                else if (RewardClazz.PlayerItem == this.clazz)
                {
                    ret += CibaLocalization.Get(LocaleType.Text, "PlayerItemDesc", this.name);
                }
                return ret;
            }
            else if (RewardClazz.Blueprint == this.clazz)
            {
                CibaLocalization.GetCore("UnitDesc", this.name);

                ret += InfoGenericUnitResearch.GetInfoDesc(this.name);
                return ret;
            }
            else if (RewardClazz.Part == this.clazz)
            {
                // Part text is the localized sub type plus an optional mark for this part,
                // followed by the part description on the next line.
                PartSub partSub = PartDefine.GetSub(this.name);
                string subText = CibaLocalization.Get("PartSub", partSub.ToString());

                // Read with GetEmptyIfNull, so a part without a mark entry simply adds nothing.
                string subMark = CibaLocalization.GetEmptyIfNull(LocaleType.Core, "PartSubMark", this.name);
                if (!string.IsNullOrEmpty(subMark))
                {
                    subText += " " + subMark;
                }

                ret += subText + "\n";
                string cDesc = CibaLocalization.GetEmptyIfNull(LocaleType.Core, "PartDesc", this.name);
                if (!string.IsNullOrEmpty(cDesc))
                {
                    ret += cDesc;
                }
                else
                {
                    // With no part description, Trim drops the trailing newline left after the sub
                    // type.
                    ret = ret.Trim();
                }
                return ret;
            }
            else if (RewardClazz.PlayerBaseExp == this.clazz)
            {
                // PlayerBaseExp and TopUpPoint each use a fixed DefaultDesc entry rather than the
                // reward name.
                ret += CibaLocalization.Get(LocaleType.Text, "DefaultDesc", "PlayerBaseExp");
                return ret;
            }
            else if (RewardClazz.TopUpPoint == this.clazz)
            {
                ret += CibaLocalization.Get(LocaleType.Text, "DefaultDesc", "TopUpPoint");
                return ret;
            }
            return ret;
        }
    }

    /// <summary>
    /// Loads &lt;clazz&gt;Glow from FrameType first and falls back to the shared Glow sprite; the
    /// asset is loaded on every access.
    /// </summary>
    public virtual Sprite glow
    {
        get
        {
            Sprite sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon",@"FrameType/" + this.clazz + "Glow");
            if (null == sprite)
            {
                sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"FrameType/Glow");
            }
            return sprite;
        }
    }

    /// <summary>
    /// Uses the same clazz-first fallback as glow, for the Frame sprite.
    /// </summary>
    public virtual Sprite frame
    {
        get
        {
            Sprite sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"FrameType/" + this.clazz + "Frame");
            if (null == sprite)
            {
                sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"FrameType/Frame");
            }
            return sprite;
        }
    }
    /// <summary>
    /// Uses the same fallback for the Grid sprite.
    /// </summary>
    public virtual Sprite gridBottom
    {
        get
        {
            Sprite sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"FrameType/" + this.clazz + "Grid");
            if (null == sprite)
            {
                sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"FrameType/Grid");
            }
            return sprite;
        }
    }
}
