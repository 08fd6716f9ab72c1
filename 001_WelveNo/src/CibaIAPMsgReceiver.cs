/*
 * Scene object that relays IAP result messages to the bound CibaIAPBase and, in simulation mode,
 * fakes successful purchases and consumes after a delay. FindOrCreate reuses the object with the
 * given name, so each Init rebinds it to the latest handler.
 */
using UnityEngine;

public class CibaIAPMsgReceiver 
	:MonoBehaviour
{
	public CibaIAPBase 		iap;

    static public CibaIAPMsgReceiver FindOrCreate(CibaIAPBase iap, string name="IAPMsgReceiver"){
		GameObject go	=	GameObject.Find (name);
		if (go) {
			go.GetComponent<CibaIAPMsgReceiver>().iap = iap;
			return go.GetComponent<CibaIAPMsgReceiver>();
		}else{
			go		=	new GameObject(name);
			// Survives scene changes so results arriving later still find it.
			DontDestroyOnLoad(go);
			go.AddComponent<CibaIAPMsgReceiver>();
			go.GetComponent<CibaIAPMsgReceiver>().iap = iap;
			return go.GetComponent<CibaIAPMsgReceiver>();
		}
    }

	public void PurchaseSucc(string id){
		iap.MsgPurchaseSucc(id);
	}
	
	public void PurchaseFail(string id){
		iap.MsgPurchaseFail(id);
	}
	
	public void ConsumeSucc(string id){
		iap.MsgConsumeSucc(id);
	}
	
	public void ConsumeFail(string id){
		iap.MsgConsumeFail(id);
	}
	
	public void InitFinished (){
		iap.MsgInitSucc();
	}
	
	public void InitFail(string message){
		iap.MsgInitFail(message);
	}

    private string __id = string.Empty;
    private float __timer = 0;

    /// <summary>
    /// Timers count down unscaled time, so simulated results still arrive while the game is paused
    /// with a zero time scale.
    /// </summary>
    void Update()
    {
        if (__timer > 0)
        {
            __timer -= Time.unscaledDeltaTime;
            if (__timer <= 0)
            {
                __timer = 0;
                PurchaseSucc(__id);
            }
        }

        if (__consumeTimer > 0)
        {
            __consumeTimer -= Time.unscaledDeltaTime;
            if (__consumeTimer <= 0)
            {
                __consumeTimer = 0;
                ConsumeSucc(__consumeId);
            }
        }
    }

    /// <summary>
    /// Only one simulated purchase can be pending; a second call replaces the id and restarts the
    /// one-second wait.
    /// </summary>
    public void SimPurchase(string productID)
    {
        __id = productID;
        __timer = 1;
    }

    private float __consumeTimer = 0;
    private string __consumeId = string.Empty;
    /// <summary>
    /// Consume success is reported after half a second, separately from any pending purchase.
    /// </summary>
    public void SimConsume(string productID) {
        __consumeId = productID;
        __consumeTimer = 0.5f;
    }


}
