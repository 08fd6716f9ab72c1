/*
 * Base in-app purchase handler that channel implementations extend. Init stores the game's result
 * callbacks and product lists, and results arrive through CibaIAPMsgReceiver calling the Msg*
 * methods. Channel ids are translated to game ids through either the config's iapProducts table or
 * itemsMapping, which is parallel to items by index. Consumables skip purchase recording, while
 * other purchases can be kept in an XML file in persistent storage and replayed to onPurchaseSucc
 * on load. In simulation mode, Purchase and Consume ask the receiver to report success after a
 * short delay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;


public class CibaIAPBase : ICibaIAP 
{
	protected IAPResultDelegate onPurchaseSucc;
	protected IAPResultDelegate onPurchaseFail;
	protected IAPResultDelegate onConsumeSucc;
	protected IAPResultDelegate onConsumeFail;

	protected string[] 	items = new string[0];
	protected string[] 	consumeItems = new string[0];
	/// <summary>
	/// Channel-side ids; entry i corresponds to items[i].
	/// </summary>
	protected string[] 	itemsMapping;

	/// <summary>
	/// When false, purchases are neither loaded, saved nor deduplicated.
	/// </summary>
	protected bool 		useLocalPurchaseFile;
	private	List<string>purchased=new List<string>();
	private	string 		purchaseFilename = "Purchases.PUR";
	protected CibaIAPMsgReceiver msgReceiver;
	protected string 	msgReceiverName = "IAPMsgReceiver";

	protected bool 		started;
	protected CibaChlCfg chlCfg;
	protected bool 		iabSetup;
	/// <summary>
	/// When true, a consumable purchase goes through Consume before onConsumeSucc; otherwise
	/// onConsumeSucc fires straight away.
	/// </summary>
	protected	bool	 hasConsumeAPI = false;
    private bool simMode = false;

    public void SetSimMode()
    {
        simMode = true;
    }

    public virtual void Init(CibaChlCfg cfg, CibaIAPInitParams p)
    {
        onPurchaseSucc = p.onPurchaseSucc;
        onPurchaseFail = p.onPurchaseFail;
        onConsumeSucc = p.onConsumeSucc;
        onConsumeFail = p.onConsumeFail;

        chlCfg = cfg;
        items = p.items;
        consumeItems = p.consumeItems;
        // Binds the shared receiver object to this instance so native and simulated results reach
        // the Msg* methods.
        msgReceiver = CibaIAPMsgReceiver.FindOrCreate(this, msgReceiverName);

        if (started == true)
        {
            started = true;
            iabSetup = true;
            LoadPurchaseFile();
        }
    }


	public virtual void	Free()
	{
		started = true;
		iabSetup = true;
	}
	
	public virtual void	Purchase(string id)
	{
        if (simMode == true)
        {
            Debug.Log("CibaIAPBase: SimPurchase " + id);
            // In simulation, ids carrying a transaction parameter are swapped for a fixed product
            // id before the success is scheduled.
            if (id.Contains("transid="))
                id = "com.ixsarel.spacevs.bill1";
            msgReceiver.SimPurchase(id);
        }
	}
	
	public virtual void	Restore()
	{
	}
	
	public virtual void	Consume(string id)
	{
        if(simMode == true)
        {
            msgReceiver.SimConsume(id);
        }
	}

	public virtual void LoadPurchaseFile()
	{
		if(!useLocalPurchaseFile){
			return;
		}
		string filePath = Application.persistentDataPath+"/"+purchaseFilename;
		try {
			using(Stream writer = new FileStream(filePath,FileMode.Open))
			{
				XmlSerializer ser = new XmlSerializer(typeof(List<string>));								
				this.purchased = (List<string>)ser.Deserialize(writer);
				writer.Close();
			}
		} catch {
			purchased = new List<string>();
		}
		
		// Replays each stored purchase so the game can restore what it unlocked earlier.
		foreach(string k in purchased){
			if(onPurchaseSucc!=null){
				onPurchaseSucc(k);
			}			
		}
	}
	
	public virtual void SavePurchaseFile()
	{
		if(!useLocalPurchaseFile){
			return;
		}
		string filePath = Application.persistentDataPath+"/"+purchaseFilename;
		XmlSerializer ser = new XmlSerializer(typeof(List<string>));
		
		TextWriter writer = new StreamWriter(filePath);
		ser.Serialize(writer, purchased);
		writer.Close();
	}

	public virtual void MsgPurchaseSucc(string id)
	{
		string ourId = MapChannelToGame(id);
		Debug.Log("CibaIAP-MsgPurchaseSucc: "+id+":"+ourId);
		// Consumables are reported as consumed and never added to the purchased list.
		if(Array.Exists(consumeItems, i => i==ourId))
		{
			if(hasConsumeAPI){
				Consume(ourId);
			}else{
				if(onConsumeSucc!=null){
					onConsumeSucc(ourId);
				}
			}
			return;
		}
		
		// With the local file enabled, a repeated success for the same id is ignored; without it,
		// every success is reported.
		if(!useLocalPurchaseFile){
			if(onPurchaseSucc!=null){
				onPurchaseSucc(ourId);
			}
			
		}else if(!purchased.Contains(ourId))
		{
			purchased.Add(ourId);
			if(onPurchaseSucc!=null){
				onPurchaseSucc(ourId);
			}
		}
	}

	public virtual void MsgPurchaseFail(string id)
	{
        CibaDebug.Log("CibaIAP-MsgPurchaseFail: "+id);
		if(onPurchaseFail!=null){
			onPurchaseFail(MapChannelToGame(id));
		}
	}
	
	public virtual void MsgConsumeSucc(string id)
	{
        CibaDebug.Log("CibaIAP-MsgConsumeSucc: "+id);
		if(onConsumeSucc!=null){
			onConsumeSucc(MapChannelToGame(id));
		}
	}
	
	public virtual void MsgConsumeFail(string id)
	{
        CibaDebug.Log("CibaIAP-MsgConsumeFail: "+id);
		if(onConsumeFail!=null){
			onConsumeFail(MapChannelToGame(id));
		}
	}
	
	public virtual void MsgInitSucc()
	{
        CibaDebug.Log("CibaIAP-MsgInitSucc ");
		iabSetup = true;
	}

	public virtual void MsgInitFail(string errorInfo)
	{
        CibaDebug.Log("CibaIAP-MsgInitFail: "+errorInfo);
		// Clears both flags so the handler is treated as not started.
		iabSetup = false;
		started = false;
	}
	
	public virtual float GetPrice(string id)
	{
		// Prices come from iapProducts when it is set; otherwise itemsPrice is read at the id's
		// index in items. Example: items {a, b} with itemsPrice {1, 6} gives GetPrice(b) = 6,
		// while an unknown id or an index past the price array gives 0.
		if (chlCfg.iapProducts != null) {
			if(chlCfg.iapProducts.ContainsKey(id)){
				return chlCfg.iapProducts[id].price;
			}			
		} else if (chlCfg.itemsPrice != null) {
            int index = Array.FindIndex(items, i => i == id);
            if (chlCfg.itemsPrice != null && index >= 0 && index <= chlCfg.itemsPrice.Length - 1)
            {
                return chlCfg.itemsPrice[index];
            }
            else return 0;
		}
		return 0;
	}
	
	public virtual CibaIAPProductPrice GetProductPrice(string id)
	{
		CibaIAPProductPrice productPrice = new CibaIAPProductPrice();
		productPrice.id = id;
		// An unconfigured id returns with only id set, leaving price 0 and empty symbol and unit
		// strings.
		if(chlCfg.iapProducts != null){	
			if(chlCfg.iapProducts.ContainsKey(id)){
				productPrice.price = chlCfg.iapProducts[id].price;
                productPrice.priceSymbol = chlCfg.iapPriceSymbol;
                productPrice.priceUnitStr = chlCfg.iapPriceUnitStr;
            }
		}
		return productPrice;
	}

	protected string MapGameToChannel(string gameId){
		string channelId;
		// Maps a game id to its payProductId, or by position from items to itemsMapping; an id
		// with no entry passes through unchanged.
		if (chlCfg.iapProducts != null) {			
			if(chlCfg.iapProducts.ContainsKey(gameId)){
				CibaChlCfg.ChlCfgIAPProduct product = chlCfg.iapProducts[gameId];
				channelId = product.payProductId;
			}else{
				channelId = gameId;
			}			
		}else{
			if(itemsMapping==null || itemsMapping.Length==0)
			{
				channelId = gameId;
			}else{
				int which = -1;
				for(int i=0; i<items.Length; i++){
					if(gameId==items[i]){
						which = i;
						break;
					}
				}
				if(which >= 0){
					channelId = itemsMapping[which];
				}else{
					channelId = gameId;
				}
			}
		}
		return channelId;
	}
	
	protected string MapChannelToGame(string channelId){
		string gameId;
		if (chlCfg.iapProducts != null) {			
			// Reverse lookup is a linear search over the product values; the first product whose
			// payProductId matches wins.
			foreach (CibaChlCfg.ChlCfgIAPProduct item in chlCfg.iapProducts.Values) {
				if(item.payProductId == channelId){
					gameId = item.id;
					return gameId;
				}
			}
			gameId = channelId;
		} else {

			if(itemsMapping==null || itemsMapping.Length==0)
			{
				gameId = channelId;
			}else{
				int which = -1;
				for(int i=0; i<itemsMapping.Length; i++){
					if(channelId==itemsMapping[i]){
						which = i;
						break;
					}
				}
				if(which >= 0){
					// Uses the same index into items, so both arrays must be kept in the same
					// order.
					gameId = items[which];
				}else{
					gameId = channelId;
				}
			}
		}
		return gameId;
	}
}
