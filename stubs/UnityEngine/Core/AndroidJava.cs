// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Java VM, so
// calls do nothing and return default values, but for the activity's billing plug-in (the methods
// IAP_Init, IAP_Purchase, IAP_Consume that the game's IAPAndroidDefault calls), which stands in for
// the app store: it answers as the plug-in does, by a message to the game's receiver object
// "IAPMsgReceiver" on the next frame, and it takes no payment: every purchase answers unpaid (that
// of a consumable as a failed consume: the game takes a consumable's result as a consume result).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Whether the store was paid for a product: never, as a store with no payment behind it.</summary>
		public static Func<string, bool> storePaid = id => false;

		/// <summary>The store's consumable products (those of IAPProductId.xml marked cosume).</summary>
		static readonly string[] storeConsumables = { "welveno.crystal1" };

		readonly string m_name;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_name = className;
		}

		public void Call(string methodName, params object[] args)
		{
			if (m_name != "currentActivity")
				return;
			string id = args.Length > 0 ? args[0] as string : null;
			switch (methodName)
			{
				case "IAP_Init": Answer("InitFinished", null); break;
				case "IAP_Purchase": Answer(storePaid(id) ? "PurchaseSucc" : Array.IndexOf(storeConsumables, id) >= 0 ? "ConsumeFail" : "PurchaseFail", id); break;
				case "IAP_Consume": Answer(storePaid(id) ? "ConsumeSucc" : "ConsumeFail", id); break;
			}
		}

		static void Answer(string message, string id)
		{
			UnityPlayerLoop.Post(() =>
			{
				GameObject receiver = GameObject.Find("IAPMsgReceiver");
				if (receiver != null)
					receiver.SendMessage(message, id, SendMessageOptions.DontRequireReceiver);
			});
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(fieldName);
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
