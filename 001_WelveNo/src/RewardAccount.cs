/*
 * Represents a reward of an account currency amount. Construction loads its icon by type name, and
 * AS_ApplyAdd adds the amount to WorldData.account. MergeAndCreateNewOne combines two such rewards
 * into one.
 */
using System;

using UnityEngine;

using DG.Tweening;


public class RewardAccount : RewardBase
{
    private AccountType accountType;

    public RewardAccount() { }

    public RewardAccount(AccountType type, int amount, int quality = -1)
    {
        Init(type, amount, quality);
    }

    public RewardAccount(string type, int amount, int quality = -1)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not an
        // AccountType member.
        AccountType t = (AccountType)Enum.Parse(typeof(AccountType), type);
        Init(t, amount, quality);
    }

    public override RewardClazz clazz { get { return RewardClazz.Account; } }

    public void Init(AccountType type, int amount, int quality = -1)
    {
        // A negative quality, which is the default argument, is stored as 0.
        if (quality < 0)
        {
            this._quality.value = 0;
        }
        else
        {
            this._quality.value = quality;
        }
        this.accountType = type;
        this._name.value = type.ToString();
        this._amount.value = amount;
        this.image = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"AccountType/" + this.name);
    }

    public void InitMoney(int quality, int amount, bool useQualityIcon = true)
    {
        this._quality.value = quality;
        this.accountType = AccountType.Money;
        this._name.value = this.accountType.ToString();
        this._amount.value = amount;
        this.image = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", @"AccountType/" + this.name);
    }



    /// <summary>
    /// Copies f and adds s's amount, so 100 and 50 give 150. The account type of s is not checked,
    /// so callers pass two rewards of the same type.
    /// </summary>
    public static RewardAccount MergeAndCreateNewOne(RewardAccount f, RewardAccount s)
    {
        RewardAccount ret = (RewardAccount) f.MemberwiseClone();
        ret._amount.value += s.amount;
        return ret;
    }

    override public void AS_ApplyAdd(JSONObject data)
    {
        // TP_Check runs on the stored fields before the amount is read for the account change.
        this.TP_Check();
        AccountChange ac = new AccountChange(this.accountType, this.amount);
        WorldData.account.AS_Add(ac, data);
    }
}
