/*
 * Lets bullets be scripted in Lua. BulletLuaObject runs Bullet/<clazz>.lua, makes an instance by
 * calling that class's New, and caches the hook functions and flags of the instance. BulletBaseLua
 * is the component on the bullet that receives this object through LuaAwake and forwards OnNew,
 * OnInit, Update, collisions and OnFree to the matching Lua hooks. Each hook gets the instance
 * table as self and the component as its first argument. Each forward is skipped when there is no
 * instance table or no hook. LuaAwake must run before any forward, because every one reads luaObj.
 */
using CibaLua;
using LuaInterface;
using UnityEngine;

public class BulletLuaObject {
    //同bullet GameObject一同创建
    public CibaLuaManager luaMgr;
    public LuaTable tableObject;
    public LuaFunction funcUpdate;
    public LuaFunction funcOnFree;
    public LuaFunction funcOnInit;
    public LuaFunction funcOnNew;
    public LuaFunction funcOnCollisionEnter2D;
    public LuaFunction funcSelfDestory;
    public LuaFunction funcFindTarget;
    public string clazz = string.Empty;
    public string bridge = "BulletBaseLua";
    public bool callBaseUpdate = true;
    public bool callBaseSelfDestory = true;
    public bool callBaseOnCollisionEnter2D = true;

    public BulletLuaObject(string clazz) {
        luaMgr = CibaLuaManager.instance;
        this.clazz = clazz;
        luaMgr.DoFile("Bullet/" + clazz + ".lua");
        // If the global class table or its New function is missing, tableObject stays null and the
        // defaults below stay in place.
        var classTable = CibaLuaManager.instance.lua.GetTable(clazz);
        if (classTable == null) return;
        var funcNew = classTable.GetLuaFunction("New");
        if (funcNew == null) return;
        // New is called with the class table as self and returns the instance table.
        tableObject = funcNew.Invoke<LuaTable, LuaTable>(classTable);
        if (tableObject != null) {
            funcUpdate = tableObject.GetLuaFunction("Update");
            funcOnFree = tableObject.GetLuaFunction("OnFree");
            funcOnInit = tableObject.GetLuaFunction("OnInit");
            funcOnNew = tableObject.GetLuaFunction("OnNew");
            funcOnCollisionEnter2D = tableObject.GetLuaFunction("OnCollisionEnter2D");
            funcSelfDestory = tableObject.GetLuaFunction("SelfDestory");
            funcFindTarget = tableObject.GetLuaFunction("FindTarget");
            // Once an instance exists, bridge and the three callBase flags are read from the
            // instance table, replacing their defaults.
            bridge = tableObject.GetStringField("bridge");
            callBaseUpdate = tableObject.GetTable<bool>("callBaseUpdate");
            callBaseSelfDestory = tableObject.GetTable<bool>("callBaseSelfDestory");
            callBaseOnCollisionEnter2D = tableObject.GetTable<bool>("callBaseOnCollisionEnter2D");
        }
    }
}

//所有Lua子弹的基本Bridge脚本，必须挂在子弹的预设体上
//由子弹预设体配置中的bridge字段指定
public class BulletBaseLua : MonoBehaviour, IBullet, IBulletLua {
    //lua中的子弹定义对象
    private BulletLuaObject luaObj;
    private Model model;

    //加载之后会调用时会传入luaObj
    public void LuaAwake(BulletLuaObject luaObj) {
        this.luaObj = luaObj;
    }

    public virtual void OnNew(Model model, InfoBullet infoBullet, int faction) {
        this.model = model;
        // Without an instance table, OnNew only stores the model, which Free still needs.
        if (luaObj.tableObject == null) return;
        if (luaObj.funcOnNew != null) luaObj.funcOnNew.Call(luaObj.tableObject, this, model, infoBullet, faction);
    }

    public virtual void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) {
        // The layer is set before the Lua check, so even a bullet with no script takes its owner's
        // flyer layer.
        gameObject.layer = LayerManager.GetLayer(fromUnit).flyerLayer;
        if (luaObj.tableObject == null) return;
        if (luaObj.funcOnInit != null) luaObj.funcOnInit.Call(luaObj.tableObject, this, p, dir, fromUnit, playerId, attackInfo);
    }

    protected virtual void Update() {
        if (luaObj.tableObject == null) return;
        // Lua Update is not called while the game is paused.
        if (Common.pause) return;
        if (luaObj.funcUpdate != null) luaObj.funcUpdate.Call(luaObj.tableObject, this);
    }

    protected virtual void OnCollisionEnter2D(Collision2D coll) {
        if (luaObj.tableObject == null) return;
        if (luaObj.funcOnCollisionEnter2D != null) luaObj.funcOnCollisionEnter2D.Call(luaObj.tableObject, this, coll);
    }

    public void OnFree() {
        if (luaObj.tableObject == null) return;
        if (luaObj.funcOnFree != null) luaObj.funcOnFree.Call(luaObj.tableObject, this);
    }

    public void Free() {
        // The Lua OnFree hook runs first; then the model is freed and the object is handed back to
        // BulletManager.
        OnFree();
        model.Free();
        BulletManager.Free(gameObject);
    }
}
