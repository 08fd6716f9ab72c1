/*
 * Builds effect objects from per-style prototypes that DefineEffectStyle.Get looks up by a key.
 * The key is the type and sub-name joined by "_", or the type alone when the sub-name is empty.
 * CreateEffect reuses pooled objects keyed by "style.key", and Free returns objects to that pool
 * under the shared "Effects" node. The other creators instantiate fresh objects attached to a
 * renderer owner or a model child. Init must run before Free, and before CreateEffect without a
 * parent, since both use m_EffectNodeGO. A style color with alpha above 0 overrides the caller's
 * color.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager  {
    /// <summary>
    /// Root object that holds freed effects and effects created without a parent.
    /// </summary>
    public static GameObject m_EffectNodeGO;

	/// <summary>
	/// Inactive objects, grouped by GameObject name. CreateEffect names its objects "style.key", so
	/// freeing one makes it reusable by a later call with the same style and key.
	/// </summary>
	static Dictionary<string,LinkedList<GameObject>> m_Recycle = new Dictionary<string,LinkedList<GameObject>>();

	/// <summary>
	/// Prefixes of child node names that receive effects. Matching uses StartsWith, so a child
	/// named "Trail2" matches "Trail".
	/// </summary>
	static string[] m_ChildEffectName =
	{
	    "Drone",
	    "Light",
	    "MovePS",
	    "Trail",
	    "Indicator",
	    "Halo"
	};

	/// <summary>
	/// Returns null when nothing with that name is pooled. The object is reactivated before it is
	/// returned.
	/// </summary>
	private static GameObject _GetFromRecycle(string name) {
		LinkedList<GameObject> objectList;
		if(m_Recycle.TryGetValue(name, out objectList)) {
			if(objectList != null && objectList.Count > 0) {
				GameObject go = objectList.First.Value;
				objectList.RemoveFirst();
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// Destroys the root object, and Unity destroys its child objects along with it.
	/// </summary>
	public static void Clear() {
		Object.DestroyImmediate(m_EffectNodeGO);
	}

	/// <summary>
	/// Appends at the end, and _GetFromRecycle takes from the front, so pooled objects are reused
	/// in the order they were freed.
	/// </summary>
	public static void Free(GameObject go) {
		go.SetActive(false);
		go.transform.SetParent(m_EffectNodeGO.transform);
		LinkedList<GameObject> objectList;
		if(m_Recycle.TryGetValue(go.name, out objectList)) {
			objectList.AddLast(go);
		}
		else {
			objectList = new LinkedList<GameObject>();
			objectList.AddLast(go);
			m_Recycle.Add(go.name, objectList);
		}
	}

	/// <summary>
	/// Reuses an "Effects" object already in the scene if one exists, and empties the pool.
	/// </summary>
	public static void Init() {
		m_EffectNodeGO = GameObject.Find("Effects");
		if(m_EffectNodeGO == null) {
			m_EffectNodeGO = new GameObject("Effects");
		}
		m_Recycle.Clear();
	}
	
	public static Effect CreateUnmanagedEffect(string effectType, string effectSubName,
	    Color color, Style style, 
		Renderer mainRenderer = null, int order = 0, Transform parent = null) {
		// A NONE_EFFECT marker in either name means no effect is wanted.
		if(effectType == Const.NONE_EFFECT || effectSubName == Const.NONE_EFFECT)
			return null;


		//特效类型
		string StyleKey = "";
		if(effectSubName != string.Empty) {
			StyleKey = effectType + "_" + effectSubName;
		} else {
			StyleKey = effectType;
		}

		EffectStyle effectStyle = DefineEffectStyle.Get(style, StyleKey);
		if(effectStyle == null || effectStyle.protoType == null) {
			return null;
		}
		
		GameObject effectGO = GameObject.Instantiate(effectStyle.protoType) as GameObject;
		// The style scale multiplies the prototype's scale, and values of 0 or less are ignored.
		if(effectStyle.scale > 0)
			effectGO.transform.localScale *= effectStyle.scale;

		if(parent != null)
			effectGO.transform.SetParent(parent);

		Color color1 = color;
		if(effectStyle.color.a > 0) {
			color1 = effectStyle.color;
		}


		Effect effect = effectGO.GetComponent<Effect>();
		// Without a renderer the effect keeps its prefab sorting.
		if(mainRenderer == null) {
			effect.Init(color1);
		} else {
			effect.SortOrder(mainRenderer, order) // 设置绘制顺序，晚于所属模块
					.Init(color1);
		}

		return effect;
	}


	public static Effect CreateEffect(string effectType, string effectSubName,
	      Color effectColor, float modelScale, Style style, Vector3 position,
                  Vector3 angle, Transform parent = null) {
		if(effectType == Const.NONE_EFFECT || effectSubName == Const.NONE_EFFECT)
			return null;


		//特效类型
		string StyleKey = "";
		if(effectSubName != string.Empty) {
			StyleKey = effectType + "_" + effectSubName;
		} else {
			StyleKey = effectType;
		}

		//获取特效风格
		EffectStyle effectStyle = DefineEffectStyle.Get(style, StyleKey);
		if(effectStyle == null || effectStyle.protoType == null) {
			return null;
		}
		// Pool and object name, for example the style followed by ".Hit_Spark" for type "Hit" with
		// sub-name "Spark".
		string effectName = style + "." + StyleKey;
		GameObject effectGO = _GetFromRecycle(effectName);
		if(effectGO == null) {
			effectGO = GameObject.Instantiate(effectStyle.protoType) as GameObject;
			effectGO.name = effectName;
		}
		if(parent != null) {
			effectGO.transform.SetParent(parent);
		} else {
			effectGO.transform.SetParent(m_EffectNodeGO.transform);
		}
		//设置 特效-1.缩放
		Vector3 scale = effectStyle.protoType.transform.localScale;
		if(effectStyle.scale > 0) scale *= effectStyle.scale;
		if(modelScale > 0) scale *= modelScale;
		effectGO.transform.localScale = scale;

		//设置 特效-2.位置，角度
		effectGO.transform.position = CibaMath.Z(position, -1);
		effectGO.transform.localEulerAngles = angle;

		//创建特效 3.设置颜色，绘制方式，播放节奏……
		Effect effect = effectGO.GetComponent<Effect>();
		if(effectStyle.color.a > 0) {
			effect.Init(effectStyle.color);
		} else {
			effect.Init(effectColor);
		}

		return effect;
	}

	public static Effect CreateEffect(string effectType, string effectSubName,
		Color effectColor, Style style, Vector3 position, Transform parent = null) {
		// Passing modelScale 0 means no model scaling, and the angle is zero.
		return CreateEffect(effectType, effectSubName, effectColor, 0, style, position, Vector3.zero, parent);
	}

	public static T CreateEffect<T>(string effectType, string effectName, Color effectColor,
		Style style, Vector3 position = default(Vector3), Transform parent = null) {
		Effect e = EffectManager.CreateEffect(effectType, effectName, effectColor, 0, style, position, Vector3.zero, parent);
		// Relies on Unity's object-to-bool conversion. It returns default(T) when no effect was
		// made, or when the effect lacks a T component.
		return (e) ? e.GetComponent<T>() : default(T);
	}
	public static Effect CreateHitEffect(string hitEffectName, int faction, Color effectColor,
			Vector3 position, Transform attachOn = null) {
		InfoFaction info = Common.factions[faction];
		// A fully transparent effectColor falls back to the faction's main color, and the faction
		// also supplies the style.
		return CreateEffect("Hit", hitEffectName, (effectColor.a > 0) ? effectColor : info.mainColor, 0, info.style,
						                position, Vector3.zero, attachOn);
	}
	/// <summary>
	///  创建一个模型子节点上的特效（无缩放继承，无颜色继承）
	/// </summary>
	public static Effect CreateEffectOnModelPoint(string effectType, string effectSubName,
			  Transform pointOn, int faction, Color color, float modelScale, Style style, Renderer orderOwner, int order = VSConst.sortLayerEffectOrder) {
		string StyleKey = string.Empty;
		if(effectSubName != string.Empty) {
			StyleKey = effectType + "_" + effectSubName;
		} else {
			StyleKey = effectType;
		}
		EffectStyle effectStyle = DefineEffectStyle.Get(style, StyleKey);
		if(effectStyle == null || effectStyle.protoType == null) {
			return null;
		}

		GameObject effectGO = GameObject.Instantiate(effectStyle.protoType) as GameObject;

		if(effectStyle.scale > 0)
			effectGO.transform.localScale = new Vector3(
				effectGO.transform.localScale.x * effectStyle.scale * modelScale,
				effectGO.transform.localScale.y * effectStyle.scale * modelScale,
				effectGO.transform.localScale.z * effectStyle.scale * modelScale);
		else
			effectGO.transform.localScale = new Vector3(
				effectGO.transform.localScale.x * modelScale,
				effectGO.transform.localScale.y * modelScale,
				effectGO.transform.localScale.z * modelScale);

		effectGO.transform.SetParent(pointOn);
		effectGO.transform.localPosition = new Vector3(0, 0, -0.01f);//衬底略下偏
		effectGO.transform.localEulerAngles = new Vector3(0, 0, 0);

		Color color1 = color;
		if(effectStyle.color.a > 0) {
			color1 = effectStyle.color;
		}

		Effect effect = effectGO.GetComponent<Effect>();
		// A null orderOwner leaves the sorting as it is, and Init still runs.
		effect.SortOrder(orderOwner, order) // 设置绘制顺序，晚于所属模块
				.Init(color1);

		return effect;
	}

	/// <summary>
	///  创建一个模型子节点上的特效（继承缩放及颜色 建立在模型继承的前提）
	/// </summary>
	public static Effect CreateEffectOnChild(string effectType, Transform child,
			  int faction, Color color, float modelScale, Style style, Renderer orderOwner, int order) {
		// The style key comes from the effect type combined with the child's node name.
		string styleKey = VSUtils.GetStyleFromName(effectType, child.name);

		//获取特效风格
		EffectStyle effectStyle = DefineEffectStyle.Get(style, styleKey);
		if(effectStyle == null || effectStyle.protoType == null) {
			return null;
		}

		//创建新的特效游戏对象
		GameObject effectGO = GameObject.Instantiate(effectStyle.protoType) as GameObject;

		//设置 特效-1.缩放
		if(effectStyle.scale > 0)
			effectGO.transform.localScale = new Vector3(
				effectGO.transform.localScale.x * child.localScale.x * effectStyle.scale * modelScale,
				effectGO.transform.localScale.y * child.localScale.y * effectStyle.scale * modelScale,
				effectGO.transform.localScale.z * child.localScale.z * effectStyle.scale * modelScale);
		else
			effectGO.transform.localScale = new Vector3(
				effectGO.transform.localScale.x * child.localScale.x * modelScale,
				effectGO.transform.localScale.y * child.localScale.y * modelScale,
				effectGO.transform.localScale.z * child.localScale.z * modelScale);

		effectGO.transform.SetParent(child);
		effectGO.transform.localPosition = new Vector3(0, 0, -0.01f);//衬底略下偏
		effectGO.transform.localEulerAngles = new Vector3(0, 0, 0);

		//创建特效 3.设置颜色，绘制方式，播放节奏……
		Color color1 = color;
		if(effectStyle.color.a > 0) {
			color1 = effectStyle.color;
		}

		Effect effect = effectGO.GetComponent<Effect>();
		// Child EffectParams are applied before Init. When useColor is set, their color overrides
		// even the style color.
		EffectParams ep = child.GetComponent<EffectParams>();
		if(ep != null) {
			effect.ApplyParams(ep);
			if(ep.useColor) {
				color1 = ep.color;
			}
		}

		effect.SortOrder(orderOwner, order) // 设置绘制顺序，晚于所属模块
				.Init(color1);

		return effect;
	}

	/// <Summary>
	///  为子节点上的特效游戏对象批量添加特效
	/// </Summary>
	public static void CreateChildrenEffect(GameObject go, Renderer orderOwner, int faction, Color color, float modelScale, Style style) {
		// Looks at direct children only. A matching child that already has a child replays that
		// effect. Otherwise a new effect is created at order 20.
		Transform parent = go.transform;
		for(int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);

			string childName = child.name;
			for(int j = 0; j < m_ChildEffectName.Length; j++) {
				if(childName.StartsWith(m_ChildEffectName[j])) {
					if(child.childCount > 0) {
						// Assumes the first grandchild carries an Effect component.
						child.GetChild(0).GetComponent<Effect>().Play();
					} else {						
						CreateEffectOnChild(m_ChildEffectName[j], child, faction, color, modelScale, style, orderOwner, 20);
					}
				}
			}

		}
	}

    /// <Summary>
    ///  得到旗下特效节点
    /// </Summary>
    public static T GetEffect<T>(Transform transform, string effectType) {
        // Returns default(T) when the named child is missing or empty. Otherwise it returns T from
        // that child's first child.
        Transform t = transform.Find(effectType);
        if(t == null || t.childCount == 0) return default(T);
        return t.GetChild(0).GetComponent<T>();
    }

	/// <summary>
	/// Re-initializes existing effects under matching children with the unit's faction main color.
	/// It creates nothing new.
	/// </summary>
	public static void RestartEffect(Transform transform, Unit u) {
		Color color1 = Common.factions[u.faction].mainColor;

		for(int i = 0; i < transform.childCount; i++) {
			string GroupName = transform.GetChild(i).name;
			for(int j = 0; j < m_ChildEffectName.Length; j++) {
				if(GroupName.StartsWith(m_ChildEffectName[j]) && transform.GetChild(i).childCount > 0) {
					transform.GetChild(i).GetChild(0).GetComponent<Effect>().Init(color1);

				}
			}
		}
	}
}
