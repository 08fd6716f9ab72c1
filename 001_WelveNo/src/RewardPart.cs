/// <summary>
/// Describes a part reward in one of three modes. Special uses a fixed name at its default quality;
/// Random holds a quality, an optional name, a type and a cLevel to be resolved later; Data wraps
/// an existing DataPart. Every Init sets amount 1 and calls _GenInfo for the icon. AS_ApplyAdd
/// first calls CreateData, which builds the DataPart once and caches it, then hands it to the
/// player's part store.
/// </summary>
public class RewardPart : RewardBase {

        /// <summary>
        /// A value below 0 means CreateData picks a random level.
        /// </summary>
        private int cLevel;
        private PartRType randomType;
        private RewardPartMode mode;

        public RewardPart() : base() {
        }

        public DataPart dataPart { get; protected set; }

        public override RewardClazz clazz {
            get {
                return RewardClazz.Part;
            }
        }

        public override string desc {
            get {
                // An unnamed random part is labelled by its random type, or generically while the
                // type is still _Error; a named part uses its localized name, keyed by part type.
                if (mode == RewardPartMode.Random && name == string.Empty) {
                    if (randomType == PartRType._Error) {
                        return CibaLocalization.Get("Part");
                    } else {
                        return CibaLocalization.Get("PartRType", randomType.ToString());
                    }
                } else {
                    return CibaLocalization.GetCore(string.Empty + PartDefine.GetType(name), name);
                }
            }
        }
        public override System.String nameText {
            get { return desc; }
        }

        public RewardPart Init_Special(string name) {
            this.mode = RewardPartMode.Special;
            this._name.value = name;
            this._quality.value = PartDefine.GetDefaultQuality(name);
            if (this.quality < 5) {
                CibaLog.Error("RewardPart.Init_Special: use a random quality=" + this.quality);
            }
            this.cLevel = 0;
            this._amount.value = 1;
            _GenInfo();
            return this;
        }

        public RewardPart Init_Random(int quality, string name = "", int cLevel = -1, PartRType type = PartRType._Error) {
            // Quality 5 and above switches to Special mode: the passed quality is replaced by the
            // name's default, cLevel becomes 0 and the type is ignored.
            if (quality >= 5) {
                this.mode = RewardPartMode.Special;
                this._name.value = name;
                this._quality.value = PartDefine.GetDefaultQuality(this._name);
                this.cLevel = 0;
            } else {
                this.mode = RewardPartMode.Random;
                this._name.value = name;
                this.randomType = type;
                this._quality.value = quality;
                this.cLevel = cLevel;
            }
            this._amount.value = 1;
            _GenInfo();
            return this;
        }

        public RewardPart Init_Data(DataPart data) {
            this.mode = RewardPartMode.Data;
            this.dataPart = data;
            this._name.value = data.name;
            this._quality.value = data.quality;
            this.cLevel = 0;
            this._amount.value = 1;
            _GenInfo();
            return this;
        }

        public void _GenInfo() {
            if (mode == RewardPartMode.Random && name == string.Empty) {
                image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/CommonIcon", "Unknown");
            } else {
                string iconName = PartDefine.GetIcon(name);
                image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/PartIcon", iconName);
                // Falls back to the common Unknown icon when no part icon is loaded.
                if (image == null) {
                    image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/CommonIcon", "Unknown");
                }
            }
        }

        public void CreateData() {
            // Runs once per reward; after that, dataPart is reused. For an unnamed random part it
            // fills in the level, then the type from the quality, then the name, in that order, so
            // Pick sees all three; quality 5 or more builds the part from the name's defaults.
            if (dataPart == null) {
                if (mode == RewardPartMode.Random) {
                    if (cLevel < 0) {
                        cLevel = ConfigCLevel.GetRandom();
                    }
                    if (name == string.Empty) {
                        if (randomType == PartRType._Error) {
                            randomType = ConfigPartRandom.RandomGet_RType(quality);
                        }
                        _name.value = PartRandom.Pick(quality, randomType, cLevel);
                    }
                }
                if (quality >= 5) {
                    dataPart = PartRandom.CreatePart_DefaultQPI(name);
                } else {
                    dataPart = PartRandom.CreatePart_NameQuality(name, quality, cLevel);
                }
            }
        }

        public override void AS_ApplyAdd(JSONObject data) {
            TP_Check();
            CreateData();
            WorldData.parts.AS_Add(dataPart, data);
        }
}
