/*
 * Defines shop products deserialized from three XML files: ShopProduct and ShopCruiseProduct as
 * InfoShopProductList, and IAPProduct as InfoIAPProductList. The two list types differ only in
 * their root element name. Init loads all three into static fields and stamps each product with
 * its list's shopName, and IAP products are forced to cost type IAP without a confirm box. The
 * TP_Check methods cascade from lists to products to their params and controllers, each returning
 * at once when CibaTPProtector.tamperProofing is off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("ShopProductList")]
public class InfoShopProductList : List<InfoShopProduct> 
{
	[XmlAttribute]
	public string shopName = string.Empty;

	public void TP_Check()
	{
		if (!CibaTPProtector.tamperProofing) return;

		this.ForEach(i => { 
			i.TP_Check();
		});
	}
}

[XmlRoot("IAPProductList")]
public class InfoIAPProductList : List<InfoShopProduct> 
{
	[XmlAttribute]
	public string shopName = string.Empty;
	public void TP_Check()
	{
		if (!CibaTPProtector.tamperProofing) return;

		this.ForEach(i => { 
			i.TP_Check();
		});
	}
}

[XmlType("Product")]
public class InfoShopProduct
{
	[XmlAttribute]
	public string name;

	[XmlAttribute]
	public string content = string.Empty;

	/// <summary>
	/// Attributes missing from the XML keep these initial values, so products show under Other, ask
	/// for confirmation and are enabled by default.
	/// </summary>
	[XmlAttribute]
	public string showColumn = "Other";

	[XmlAttribute]
	public ShopCostType costType;

	[XmlAttribute]
	public string icon = string.Empty;

	[XmlAttribute]
	public bool showConfirmBox = true;

	[XmlAttribute]
	public bool enable = true;

	[XmlElement("IAPProductId")]
	public CibaXmlField<string> iapProductId = new CibaXmlField<string>(string.Empty); //ios、android可能对应不同的产品的编码，需要区分，我们还是使用同一个编码

	[XmlAttribute]
	public bool isRecommend;

	[XmlAttribute]
	public int quality;

	[XmlAttribute]
	public bool showGameBuySucc;

//use controller---------------------------

	[XmlElement("RecordController")]
	public InfoControllerParam infoRerecordController;

	[XmlAttribute]
	public string itemPanelName = string.Empty;

	//==== iap product----------------------------------------

	[XmlElement("GameCost")]
	public AmountChange gameCost;

	[XmlElement("PurchaseController")]
	public InfoControllerParam infoPurchaseController;

	//==== other----------------------------------------
	
	[XmlElement("Param")]
	public CibaTPXmlParam[] paramList;

	public void TP_Check()
	{
		if (!CibaTPProtector.tamperProofing) return;

		// Params and both controllers are optional in the XML and are checked only when present.
		if (paramList != null)
		{
			Array.ForEach(paramList, i => { 
				i.TP_Check();
			});
		}
		if (infoRerecordController != null)
			infoRerecordController.TP_Check();
		if (infoPurchaseController != null)
			infoPurchaseController.TP_Check();
	}



	/// <summary>
	/// Filled by Init and null until then.
	/// </summary>
	[XmlIgnore]
	public static InfoShopProductList shopProductList;
	[XmlIgnore]
	public static InfoIAPProductList iapProductList;
	[XmlIgnore]
	public static InfoShopProductList shopCruisepProductList;
	//-----------------------------------------
	[XmlIgnore]
	public string shopMainTypeName = string.Empty;


// Init ================================================
	public static bool Init()
	{
		try{
			shopProductList = CibaResourceManager.instance.LoadXmlData<InfoShopProductList>("Data/Define", "ShopProduct", true);	
			iapProductList = CibaResourceManager.instance.LoadXmlData<InfoIAPProductList>("Data/Define", "IAPProduct", true);	
			shopCruisepProductList = CibaResourceManager.instance.LoadXmlData<InfoShopProductList>("Data/Define", "ShopCruiseProduct", true);	

			// Copies the list-level shopName down so each product carries its shop after loading.
			for(int i = 0; i < shopProductList.Count; i++)
			{
				shopProductList[i].shopMainTypeName = shopProductList.shopName;
			}

			for(int i = 0; i < iapProductList.Count; i++)
			{
				iapProductList[i].shopMainTypeName = iapProductList.shopName;
				// IAP entries get these values whatever their XML says.
				iapProductList[i].costType = ShopCostType.IAP;
				iapProductList[i].showConfirmBox = false;
			}

			for(int i = 0; i < shopCruisepProductList.Count; i++)
			{
				shopCruisepProductList[i].shopMainTypeName = shopCruisepProductList.shopName;
			}
		} catch (Exception ex) {
			CibaLog.Error("InfoShopProduct Init fail: " + ex.Message, ex.StackTrace);
			return false;
		}
	
		// Any of the three loads returning null counts as failure.
		if (shopProductList == null || iapProductList == null || shopCruisepProductList == null) {
			CibaLog.Error("InfoShopProduct Init fail(null)");
			return false;
		}

		return true;
	}

	public static void TP_CheckAll()
	{
		// Needs a successful Init, since it calls into all three lists.
		if (!CibaTPProtector.tamperProofing) return;

		shopProductList.TP_Check();
		iapProductList.TP_Check();
		shopCruisepProductList.TP_Check();
	}

}
