using UnityEngine;
using WelveNo;

public class PurchaseVip : ShopPurchaseController
{
}
