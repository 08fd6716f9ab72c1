/// <summary>
/// In-app purchase contract: purchase, consume, restore and price lookups, all keyed by product id.
/// ItemData describes a granted item by type, value, part type, quality and special fields.
/// </summary>
public delegate void IAPResultDelegate(string productID);

public enum ItemType
{
    Part,
    Money,
    Bill,
}

public struct ItemData
{
    public ItemType type;
    public int value;
    public PartType partType;
    public int quality;
    public bool special;
    public string specialName;
    public float qualityProbAdd;
}

public interface ICibaIAP
{
    void Consume(string id);
    void Free();
    void Init(CibaChlCfg cfg, CibaIAPInitParams p);
    void Purchase(string id);
    void Restore();

    float GetPrice(string id);
    CibaIAPProductPrice GetProductPrice(string id);
}
