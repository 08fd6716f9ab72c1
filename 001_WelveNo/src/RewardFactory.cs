/// <summary>
/// Builds IReward instances from five sources: chest config items, quest reward info, shop entries,
/// serialized JSON and amount changes. Each method maps a type string or enum to a concrete reward
/// class and fills it through that class's constructor or Init method. Types a method does not
/// handle yield null, logged everywhere except CreateFromAmountChange, so callers must check for
/// null.
/// </summary>
public static class RewardFactory {

    public static IReward CreateFromChest(ConfigChest.Item chestConfigItem, int cLevel) {
        if (chestConfigItem.type == "Blueprint") {
            var reward = new RewardBlueprint();
            int count = CibaRandom.Range(chestConfigItem.min, chestConfigItem.max + 1);
            reward.InitRandom(chestConfigItem.rarity, count, chestConfigItem.quality);
            return reward;
        } else if (chestConfigItem.type == "Part") {
            var reward = new RewardPart();
            string name = PartRandom.Pick(chestConfigItem.quality, cLevel);
            // Quality 5 or more makes Init_Random treat this as a special part at the name's
            // default quality.
            reward.Init_Random(chestConfigItem.quality, name, cLevel, PartRType._Error);
            return reward;
        } else if (chestConfigItem.type == "Money") {
            int level = WorldData.playerBase.level;
            // Money is rolled in whole hundreds and then topped up by player level times addition.
            // Example: min 250, max 480, level 10 and addition 5.5 give Range(2, 5); a roll of 3
            // yields 300 + 55 = 355.
            int count = CibaRandom.Range(chestConfigItem.min / 100, chestConfigItem.max / 100 + 1) * 100 + (int)(level * chestConfigItem.addition);
            var reward = new RewardAccount();
            reward.InitMoney(chestConfigItem.quality, count, true);
            return reward;
        } else {
            UnityEngine.Debug.LogError("RewardFactory: unknown chest type: " + chestConfigItem.type);
            return null;
        }
    }

    public static IReward CreateFromQuest(InfoReward info) {
        info.TP_Check();
        if (info.clazz == RewardClazz.Account) {
            // The name is read as an AccountType, with Money passed as the default.
            return new RewardAccount(CibaStrReader.ReadEnum(info.name, AccountType.Money), info.amount);
        } else if (info.clazz == RewardClazz.Blueprint) {
            return new RewardBlueprint(info.name, info.amount, info.quality);
        } else if (info.clazz == RewardClazz.Part) {
            var p = new RewardPart();
            // A part mode other than Random or Special returns a RewardPart that no Init method
            // has filled.
            if (info.partMode == RewardPartMode.Random) {
                p.Init_Random(info.quality, info.name, ConfigCLevel.GetRandom_RandomQuest(), info.partRType);
            } else if (info.partMode == RewardPartMode.Special) {
                p.Init_Special(info.name);
            }
            return p;
        } else if (info.clazz == RewardClazz.PlayerItem) {
            return new RewardPlayerItem(info.name, info.amount);
        } else if (info.clazz == RewardClazz.PlayerBaseExp) {
            return new RewardPlayerBaseExp(info.amount);
        }
        UnityEngine.Debug.LogError("RewardFactory: unknown info type: " + info.clazz.ToString() + ":" + info.name);
        return null;
    }

    public static IReward CreateForShop(string clazz, string name, int amount, int quality, RewardPartMode mode) {
        try {
            // Enum.Parse throws on an unknown class name; the catch logs it and null is returned,
            // as it also is for a Part in any mode but Special. Example: "Blueprint" with quality
            // -1 lets RewardBlueprint derive the quality from the amount.
            var rClazz = (RewardClazz)System.Enum.Parse(typeof(RewardClazz), clazz);
            switch (rClazz) {
                case RewardClazz.Account:
                    return new RewardAccount(name, amount, quality);
                case RewardClazz.Blueprint:
                    return new RewardBlueprint(name, amount, quality);
                case RewardClazz.PlayerBaseExp:
                    return new RewardPlayerBaseExp(amount);
                case RewardClazz.TopUpPoint:
                    return new RewardTopUpPoint(amount, quality);
                case RewardClazz.PlayerItem:
                    return new RewardPlayerItem(name, amount, quality);
                case RewardClazz.Part:
                    if (mode == RewardPartMode.Special) {
                        return new RewardPart().Init_Special(name);
                    } else {
                        UnityEngine.Debug.LogError("IReward.CreateForShop 暂不支持除了Special外的其他模式:" + mode);
                    }
                    break;
            }
        } catch (System.Exception ex) {
            UnityEngine.Debug.LogError("IReward.CreateForShop Fail: " + ex.Message + "\n" + ex.StackTrace);
        }
        return null;
    }

    public static IReward CreateFromJson(JSONObject data) {
        try {
            // Keys read: c for the class, n for the name, a for the amount and q for the quality,
            // plus pm for the mode, d for the part data and pc for the cLevel of parts.
            var rClazz = (RewardClazz)System.Enum.Parse(typeof(RewardClazz), data["c"].str);
            // A missing q means quality 0, which RewardBlueprint derives the same way as -1;
            // values outside -1 to 9 are rejected before any reward is built.
            int quality = data.HasField("q") ? (int)data["q"].n : 0;
            if (quality < -1 || quality > 9) {
                UnityEngine.Debug.LogError("IReward.CreateFromJson Fail: invalid quality: " + data.ToString());
                return null;
            }
            switch (rClazz) {
                case RewardClazz.Account:
                    return new RewardAccount(data["n"].str, (int)data["a"].n, quality);
                case RewardClazz.Blueprint:
                    return new RewardBlueprint(data["n"].str, (int)data["a"].n, quality);
                case RewardClazz.PlayerBaseExp:
                    return new RewardPlayerBaseExp((int)data["a"].n);
                case RewardClazz.TopUpPoint:
                    // Top-up points and player items ignore q: -1 makes them use 0 and the item's
                    // configured quality respectively.
                    return new RewardTopUpPoint((int)data["a"].n, -1);
                case RewardClazz.PlayerItem:
                    return new RewardPlayerItem(data["n"].str, (int)data["a"].n, -1);
                case RewardClazz.Part:
                    // A part needs pm to parse to a mode other than _Error, and Data mode
                    // additionally needs the d object.
                    if (!data.HasField("pm")) {
                        UnityEngine.Debug.LogError("IReward.CreateFromJson Fail: pm(partMode) is invalid:" + data.ToString());
                        return null;
                    }
                    var partMode = CibaStrReader.ReadEnum<RewardPartMode>(data["pm"].str, RewardPartMode._Error);
                    if (partMode == RewardPartMode._Error) {
                        UnityEngine.Debug.LogError("IReward.CreateFromJson Fail: pm(partMode) is invalid:" + data.ToString());
                        return null;
                    }
                    JSONObject dataField = data.GetField("d");
                    if (partMode == RewardPartMode.Data && dataField == null) {
                        UnityEngine.Debug.LogError("IReward.CreateFromJson Fail: pm==Data but data missing: " + data.ToString());
                        return null;
                    }
                    // cLevel starts at -1; a level below 0 makes RewardPart.CreateData pick a
                    // random one later.
                    int cLevel = -1;
                    data.GetField(ref cLevel, "pc");
                    switch (partMode) {
                        case RewardPartMode.Special:
                            return new RewardPart().Init_Special(data["n"].str);
                        case RewardPartMode.Data:
                            var dataPart = new DataPart(0, dataField);
                            return new RewardPart().Init_Data(dataPart);
                        // Random and any other parsed mode build a random part.
                        case RewardPartMode.Random:
                        default:
                            return new RewardPart().Init_Random(quality, data["n"].str, cLevel, PartRType._Error);
                    }
            }
        } catch (System.Exception ex) {
            UnityEngine.Debug.LogError("IReward.CreateFromJson Fail: " + ex.Message + "\n" + ex.StackTrace);
            return null;
        }
        return null;
    }

    public static IReward CreateFromAmountChange(AmountChange ac) {
        // Only account, blueprint and player-item changes convert; any other clazz returns null
        // without a log, and the blueprint's quality is derived from its amount.
        switch (ac.clazz) {
            case AmountClazz.Account:
                return new RewardAccount(ac.type, ac.amount);
            case AmountClazz.Blueprint:
                return new RewardBlueprint(ac.type, ac.amount);
            case AmountClazz.PlayerItem:
                return new RewardPlayerItem(ac.type, ac.amount);
        }
        return null;
    }
}
