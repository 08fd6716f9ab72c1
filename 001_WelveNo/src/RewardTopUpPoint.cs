/// <summary>
/// Describes top-up points by amount only, with an empty name, a quality of 0 when none or a
/// negative one is given, and the common top-up icon. AS_ApplyAdd applies nothing; it only runs
/// TP_Check and logs an error.
/// </summary>
public class RewardTopUpPoint : RewardBase
{

    public RewardTopUpPoint(int count, int quality = -1)
    {
        this.Init(count, quality);
    }

    public RewardTopUpPoint() : base()
    {
    }

    public override RewardClazz clazz
    {
        get
        {
            return RewardClazz.TopUpPoint;
        }
    }

    public void Init(int count, int quality = -1)
    {
        _name.value = string.Empty;
        _amount.value = count;
        if (quality < 0)
        {
            _quality.value = 0;
        }
        else
        {
            _quality.value = quality;
        }
        image = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("GUI/CommonIcon", "TopUpPoint");
    }

    public override void AS_ApplyAdd(JSONObject data)
    {
        TP_Check();
        UnityEngine.Debug.LogError("RewardTopUpPoint.AS_ApplyAdd 不适用AS方法");
    }
}
