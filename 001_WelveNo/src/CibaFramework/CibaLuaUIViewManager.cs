/*
 * Creates the panels that Lua drives: the panel prefab is loaded through the resource manager
 * (path + prefab name), instantiated under the given parent (none: the scene root) and named, then the
 * Lua callback gets the new GameObject. A class panel is named after its Lua class, and the callback
 * also gets a new object of that class (made by the class's New, as CibaLuaManager.CreateLuaObject does).
 */
namespace CibaFramework
{
	using UnityEngine;
	using LuaInterface;

	public class CibaLuaUIViewManager : MonoBehaviour
	{
		public static CibaLuaUIViewManager instance { get; private set; }

		public static CibaLuaUIViewManager Create()
		{
			return Create(new GameObject("CibaLuaUIViewManager"));
		}

		public static CibaLuaUIViewManager Create(GameObject go)
		{
			return go.AddComponent<CibaLuaUIViewManager>();
		}

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		public void CreatePanel(string path, string prefabName, LuaFunction func)
		{
			CreatePanel(null, path, prefabName, prefabName, func);
		}

		public void CreatePanel(Transform parent, string path, string prefabName, string panelName, LuaFunction func)
		{
			GameObject go = InstantiatePanel(parent, path, prefabName, panelName);
			if (go != null && func != null)
			{
				func.Call<GameObject>(go);
			}
		}

		public void CreateClassPanel(string path, string className, LuaFunction func)
		{
			CreateClassPanel(null, path, className, className, func);
		}

		public void CreateClassPanel(Transform parent, string path, string prefabName, string className, LuaFunction func)
		{
			GameObject go = InstantiatePanel(parent, path, prefabName, className);
			if (go != null && func != null)
			{
				func.Call<GameObject, LuaTable>(go, CibaLua.CibaLuaManager.instance.CreateLuaObject(className));
			}
		}

		GameObject InstantiatePanel(Transform parent, string path, string prefabName, string panelName)
		{
			GameObject prefab = CibaResourceManager.instance.LoadAsset<GameObject>(path, prefabName);
			if (prefab == null)
			{
				CibaLog.Error("CibaLuaUIViewManager: no panel prefab " + path + "/" + prefabName);
				return null;
			}
			GameObject go = Instantiate(prefab);
			go.transform.SetParent(parent, false);
			go.name = panelName;
			return go;
		}
	}
}
