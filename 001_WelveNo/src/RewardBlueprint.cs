/// <summary>
/// Describes a blueprint reward by a research name, an amount and a quality, with an icon chosen
/// from the research entry's generic type. Each Init and InitRandom sets these values and ends with
/// _GenImage, which needs the name to be set first. AS_ApplyAdd hands the name and amount to the
/// player's unit data, and Merge and Add grow the amount in place and return this for chaining.
/// </summary>
public class RewardBlueprint : RewardBase {

        public RewardBlueprint(string name, int count, int quality = -1) {
            this.Init(name, count, quality);
        }

        public RewardBlueprint() : base() {
        }

        public override RewardClazz clazz {
            get {
                return RewardClazz.Blueprint;
            }
        }

        /// <summary>
        /// A rarity outside the four handled cases leaves the name as it was, and _GenImage then
        /// looks up that name.
        /// </summary>
        public void InitRandom(UnitRarity rarity, int amount, int quality) {
            _quality.value = quality;
            _amount.value = amount;
            switch (rarity) {
                case UnitRarity.Normal:
                    _name.value = InfoGenericUnitResearch.weNormalRandom.Get();
                    break;
                case UnitRarity.Radiant:
                    _name.value = InfoGenericUnitResearch.weRadiantRandom.Get();
                    break;
                case UnitRarity.Elite:
                    _name.value = InfoGenericUnitResearch.weEliteRandom.Get();
                    break;
                case UnitRarity._All:
                    _name.value = InfoGenericUnitResearch.weAllRandom.Get();
                    break;
            }
            _GenImage();
        }

        public void InitRandom(int amount, int quality = 1) {
            _name.value = InfoGenericUnitResearch.weAllRandom.Get();
            _amount.value = amount;
            _quality.value = quality;
            _GenImage();
        }

        public void Init(string name, int amount, int quality = -1) {
            _name.value = name;
            _amount.value = amount;
            // Quality is derived when none is given: more than 100 blueprints give 6, 50 to 100
            // give 3, and fewer give 6 only for Elite or Radiant research; otherwise the quality
            // keeps its current value. Example: amount 60 gives 3 whatever the rarity.
            if (quality <= 0) {
                if (amount > 100) {
                    _quality.value = 6;
                } else if (amount >= 50) {
                    _quality.value = 3;
                } else {
                    var research = InfoGenericUnitResearch.Get(name, true);
                    var rarity = research.rarity;
                    if (rarity == UnitRarity.Elite || rarity == UnitRarity.Radiant) {
                        _quality.value = 6;
                    }
                }
            } else {
                _quality.value = quality;
            }
            _GenImage();
        } 

        public override void AS_ApplyAdd(JSONObject data) {
            TP_Check();
            WorldData.units.AS_BlueprintAdd(name, amount, data);
        }

        public void _GenImage() {
            var info = InfoGenericUnitResearch.Get(name, true);
            var genericType = info.genericType;

            // Cleared first, so a generic type outside these four leaves no icon; units, turrets
            // and bases share GUI/UnitIcon, while base skills use GUI/SkillIcon.
            image = null;
            if (genericType == GenericType.Unit) {
                image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/UnitIcon", name);
            } else if (genericType == GenericType.Turret) {
                image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/UnitIcon", name);
            } else if (genericType == GenericType.BaseSkill) {
                image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/SkillIcon", name);
            } else if (genericType == GenericType.Base) {
                image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/UnitIcon", name);
            }
        }

        public RewardBlueprint Merge(RewardBlueprint other) {
            // Amounts add only when the names match; a different name is ignored silently, and
            // this instance is still returned.
            if (name == other.name) {
                _amount.value += other.amount;
            }
            return this;
        }

        public RewardBlueprint Add(int c) {
            _amount.value += c;
            return this;
        }
}
