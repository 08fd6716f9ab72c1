/// <summary>
/// Gives player base experience: Init stores only the amount, with an empty name, quality 0 and the
/// common experience icon, and AS_ApplyAdd adds that amount to the player base together with the
/// JSON data.
/// </summary>
public class RewardPlayerBaseExp : RewardBase {

        public RewardPlayerBaseExp(int count) {
            this.Init(count);
        }

        public RewardPlayerBaseExp() : base() {
        }

        public override RewardClazz clazz {
            get {
                return RewardClazz.PlayerBaseExp;
            }
        }

        public void Init(int count) {
            _name.value = string.Empty;
            _amount.value = count;
            _quality.value = 0;
            image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/CommonIcon", "PlayerBaseExp");
        }

        public override void AS_ApplyAdd(JSONObject data) {
            TP_Check();
            WorldData.playerBase.AS_ExpAdd(amount, data);
        }
}
