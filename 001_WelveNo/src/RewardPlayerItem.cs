/// <summary>
/// Gives a named player item: Init stores the name and count, takes the item's configured quality
/// when the given one is negative, and loads the icon of the same name. AS_ApplyAdd passes the name
/// and amount as a PlayerItemChange to the player's item store.
/// </summary>
public class RewardPlayerItem : RewardBase {

        public RewardPlayerItem(string name, int count, int quality = -1) {
            this.Init(name, count, quality);
        }

        public RewardPlayerItem() : base() {
        }

        public override RewardClazz clazz {
            get {
                return RewardClazz.PlayerItem;
            }
        }

        public void Init(string name, int count, int quality = -1) {
            _name.value = name;
            _amount.value = count;
            if (quality < 0) {
                _quality.value = InfoPlayerItem.Get(name).quality;
            } else {
                _quality.value = quality;
            }
            image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/PlayerItemIcon", name);
        }

        public override void AS_ApplyAdd(JSONObject data) {
            TP_Check();
            WorldData.items.AS_Add(new PlayerItemChange(name, amount), data);
        }
}
