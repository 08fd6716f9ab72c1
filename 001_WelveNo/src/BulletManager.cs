/*
 * Builds and recycles bullet GameObjects, keyed by bullet name plus faction. _Get reuses an
 * inactive instance from the pool or creates a model and attaches a controller component. Free
 * deactivates an object, moves it to Const.FAR_AWAY, and files it under its GameObject name. This
 * works because creation names each object exactly like the pool key. OnNew runs once, when a
 * bullet is created, while CreateBullet and CreateAOE call OnInit on every hand-out. Init must run
 * first so new bullets have the "Bullets" parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletManager
{
    /// <summary>
    /// Keys look like "Laser.2" (bullet name, dot, faction); values are inactive bullets waiting
    /// for reuse.
    /// </summary>
    private static Dictionary<string, LinkedList<GameObject>> m_FlyerRecycle = new Dictionary<string, LinkedList<GameObject>>();
    /// <summary>
    /// Parent object for every created bullet; found or created by Init. It stays null until Init
    /// runs, and bullets are then left unparented.
    /// </summary>
    public static GameObject m_BulletNode;
    static GameObject[] m_FragmentsProto;

    /// <summary>
    /// The style comes from the faction's style set. Scale, skin and color on the ref override the
    /// style only when scale is above zero or the string is non-empty. If the resulting color has
    /// zero alpha, the faction's main color is used instead.
    /// </summary>
    private static Model _CreateModel(InfoModelStyleRef modelStyleRef, InfoEffectList effectList, int faction)
    {
        InfoFaction info = Common.factions[faction];
        ModelStyle modelStyle = DefineModelStyle.Get(info.style, modelStyleRef.name);
        GameObject modelObj = GameObject.Instantiate(modelStyle.infoModel.infoBasic.prefabType) as GameObject;
        Model model = modelObj.GetComponent<Model>();
        // Prefabs without a Model component get one added here.
        if (model == null)
        {
            model = modelObj.AddComponent<Model>();
        }

        float scale = modelStyle.scale;
        string skin = modelStyle.skin;
        Color color = modelStyle.color;
        if (modelStyleRef.scale > 0) scale = modelStyleRef.scale;
        if (modelStyleRef.skin != string.Empty) skin = modelStyleRef.skin;
        if (modelStyleRef.color != string.Empty) color = CibaColor.HexStrToColor(modelStyleRef.color);

        if (color.a > 0)
        {
            model.New(modelStyle.infoModel, effectList, color, faction, scale, skin);
        }
        else
        {
            model.New(modelStyle.infoModel, effectList, info.mainColor, faction, scale, skin);
        }

        return model;
    }

    /// <summary>
    /// Takes scale and skin straight from the ref without fallback. Color falls back to the
    /// faction's main color only when the ref's color string is empty.
    /// </summary>
    private static Model _CreateModel(InfoModelRef modelRef, InfoEffectList effectList, int faction)
    {
        InfoFaction info = Common.factions[faction];
        InfoModel im = InfoModel.Get(modelRef.name);
        GameObject modelObj = GameObject.Instantiate(im.infoBasic.prefabType) as GameObject;
        Model model = modelObj.GetComponent<Model>();
        if (model == null)
        {
            model = modelObj.AddComponent<Model>();
        }

        if (modelRef.color == string.Empty)
        {
            model.New(im, effectList, info.mainColor, faction, modelRef.scale, modelRef.skin);
        }
        else
        {
            model.New(im, effectList, CibaColor.HexStrToColor(modelRef.color), faction, modelRef.scale, modelRef.skin);
        }

        return model;
    }

    private static IBullet _Get(string bulletName, int faction)
    {
        // Must match the name given at creation below, because Free files objects by GameObject
        // name.
        string fullName = bulletName + "." + faction;
        LinkedList<GameObject> bs;
        if (m_FlyerRecycle.TryGetValue(fullName, out bs) && bs != null && bs.Count > 0)
        {
            GameObject bullet = bs.First.Value;
            bs.RemoveFirst();

            // Reactivated here because Free deactivated it. OnNew is not called again; only the
            // caller's OnInit resets it.
            bullet.SetActive(true);
            return bullet.GetComponent<IBullet>();
        }

        // create it, if no instance in recycle.
        InfoBullet ib = InfoBullet.Get(bulletName);
        // A bullet without a modelRef is built from its modelStyleRef.
        Model obj = (ib.modelRef == null) ? _CreateModel(ib.modelStyleRef, ib.infoEffectList, faction) : _CreateModel(ib.modelRef, ib.infoEffectList, faction);
        obj.name = bulletName + "." + faction;
        if (m_BulletNode != null)
        {
            obj.transform.SetParent(m_BulletNode.transform);
        }
        // May return null when a Lua controller cannot be created.
        return _AddController(obj, ib, faction);
    }

    /// <summary>Adds the bullet's controller to its model (a Lua controller through its bridge); null when the Lua one fails.</summary>
    private static IBullet _AddController(Model obj, InfoBullet ib, int faction)
    {
        // Only names longer than the prefix take the Lua path, so a bare "Lua_" is resolved by
        // reflection instead.
        if (ib.infoController.name.Length > 4 && ib.infoController.name.Substring(0, 4) == "Lua_")
        {
            string luaName = ib.infoController.name.Substring(4);
            BulletLuaObject blo = new BulletLuaObject(luaName);
            if (blo.tableObject != null)
            {
                // The component type is named by the Lua object's bridge field. It receives the
                // Lua object through LuaAwake before OnNew runs.
                System.Type t = System.Type.GetType(blo.bridge);
                IBullet bc = (IBullet)obj.gameObject.AddComponent(t);
                ((IBulletLua)bc).LuaAwake(blo);
                bc.OnNew(obj, ib, faction);
                return bc;
            }
            else
            {
                CibaLog.Error("BulletManager: Create lua bullet controller fail: " + ib.infoController.name);
                return null;
            }
        }
        else
        {
            // The controller name is used directly as a component type name.
            System.Type t = System.Type.GetType(ib.infoController.name);
            IBullet bc = (IBullet)obj.gameObject.AddComponent(t);
            bc.OnNew(obj, ib, faction);
            return bc;
        }
    }

    /// <summary>
    /// Only deactivates, moves and files the object. Any controller state is left for the next
    /// OnInit.
    /// </summary>
    public static void Free(GameObject go)
    {
        go.SetActive(false);
        go.transform.position = Const.FAR_AWAY;

        LinkedList<GameObject> bs;
        if (m_FlyerRecycle.TryGetValue(go.name, out bs))
        {
            bs.AddLast(go);
        }
        else
        {
            bs = new LinkedList<GameObject>();
            bs.AddLast(go);
            m_FlyerRecycle.Add(go.name, bs);
        }
    }

    public static void Init()
    {
        m_BulletNode = GameObject.Find("Bullets");
        if (m_BulletNode == null)
        {
            m_BulletNode = new GameObject("Bullets");
        }

        // Forgets pooled entries; the pooled GameObjects themselves are not destroyed here.
        m_FlyerRecycle.Clear();
    }

    /// <summary>
    /// Faction and player id both come from fromUnit. A null or empty name, or a failed controller,
    /// gives null.
    /// </summary>
    public static IBullet CreateBullet(string bulletName, Vector3 dir, Vector3 position, Unit fromUnit, AttackInfo info)
    {
        if (bulletName == null || bulletName.Equals(string.Empty))
        {
            return null;
        }

        IBullet obj = _Get(bulletName, fromUnit.faction);
        if (obj == null)
        {
            return null;
        }
        obj.OnInit(position, dir, fromUnit, fromUnit.playerId, info);
        return obj;
    }

    /// <summary>
    /// Faction and player id are passed separately from fromUnit, and the direction is always zero.
    /// </summary>
    public static IBullet CreateAOE(string bulletName, Vector3 position, AttackInfo info, Unit fromUnit, int faction, int playerId)
    {
        if (bulletName == null || bulletName.Equals(string.Empty))
        {
            return null;
        }

        IBullet obj = _Get(bulletName, faction);
        if (obj == null)
        {
            return null;
        }
        obj.OnInit(position, Vector3.zero, fromUnit, playerId, info);
        return obj;
    }

    /// <summary>
    /// Never looks in the pool and always builds a new bullet, returning its GameObject rather than
    /// the controller. It is still named like a pooled bullet, so passing it to Free would add it
    /// to that pool.
    /// </summary>
    public static GameObject CreateUnmanaged(string bulletName, Unit unit)
    {
        int faction = unit.faction;

        InfoFaction info = Common.factions[unit.faction];
        InfoBullet ib = InfoBullet.Get(bulletName);
        Model obj = (ib.modelRef == null) ? _CreateModel(ib.modelStyleRef, ib.infoEffectList, faction) : _CreateModel(ib.modelRef, ib.infoEffectList, faction);
        obj.name = bulletName + "." + faction;
        if (m_BulletNode != null)
        {
            obj.transform.SetParent(m_BulletNode.transform);
        }

        // The model is returned only if a controller was attached.
        return _AddController(obj, ib, faction) == null ? null : obj.gameObject;
    }
}
