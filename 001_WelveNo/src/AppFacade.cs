/*
 * Singleton facade over the framework base. Init creates the instance and stores it in the
 * inherited _instance, and instance casts it back. GetUIViewManager fetches the UI view manager by
 * its ManagerName key. Init must run first, otherwise instance is null and GetUIViewManager
 * throws.
 */
using UnityEngine;
using WelveNo;
using CibaFramework;

public class AppFacade : CibaFacade
{
	public AppFacade() { }
	public static AppFacade instance
	{
		get
		{
			return (AppFacade)_instance;
		}
	}
	public static AppFacade Init()
	{
		_instance = new AppFacade();
		return instance;
	}
	protected override void InitFramework()
	{
        base.InitFramework();
	}
	public void StartUp()
    {
    }

	public static CibaLuaUIViewManager GetUIViewManager()
	{
		return instance.GetManager<CibaLuaUIViewManager>(ManagerName.UIView);
	}
	public class ManagerName
	{
		public const string Lua = "LuaManager";
		public const string Timer = "TimeManager";
		public const string Sound = "SoundManager";
        public const string UIView = "UIViewManager";
		public const string Network = "NetworkManager";
		public const string Resource = "ResourceManager";
		public const string AssetBundle = "AssetBundleManager";
		public const string Thread = "ThreadManager";
		public const string ObjectPool = "ObjectPoolManager";
	}
}
