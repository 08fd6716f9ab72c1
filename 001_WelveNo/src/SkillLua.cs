/*
 * Implements a Skill whose behavior lives in a Lua script. The constructor runs Skill/<clazz>.lua,
 * finds the global table of that name, calls its New with the table to create an instance table,
 * and caches four hook functions from it. Each lifecycle override then calls the matching Lua
 * function with the instance table and this skill. OnInit, OnFree, OnNew and OnDelete look their
 * function up on every call.
 */
using UnityEngine;
using CibaLua;
using LuaInterface;

public class SkillLua : Skill {

    CibaLuaManager luaMgr;
    private LuaTable tableObject = null;

    public SkillLua(string clazz) {
        luaMgr = CibaLuaManager.instance;
        luaMgr.DoFile("Skill/" + clazz + ".lua");
        
        this.clazz = clazz;

        var luaClazz = CibaLuaManager.instance.lua.GetTable(clazz, true);
        // Each early return leaves tableObject null. Every hook then does nothing, and OnCasting
        // falls back to the base result.
        if (luaClazz == null) return;

        var newFunc = luaClazz.GetLuaFunction("New");
        if (newFunc == null) return;

        tableObject = newFunc.Invoke<LuaTable, LuaTable>(luaClazz); 
        if (tableObject != null) {
        	funcOnStartCast = tableObject.GetLuaFunction("OnStartCast");
        	funcOnEndCast = tableObject.GetLuaFunction("OnEndCast");
        	funcOnCasting = tableObject.GetLuaFunction("OnCasting");
        	funcOnUpdate = tableObject.GetLuaFunction("OnUpdate");
        }
    }

    public LuaTable lua { get { return tableObject; } }

    private string clazz = string.Empty;
 
    protected override void OnDelete()
    {
        // After the Lua OnDelete runs, the table is disposed and cleared, so hooks called after
        // deletion do nothing.
        if (tableObject == null) return;
        var tableObjectFunc = tableObject.GetLuaFunction("OnDelete");
        if (tableObjectFunc != null) {
            tableObjectFunc.Call<LuaTable, SkillLua>(tableObject, this);
        }
        
        tableObject.Dispose();
        tableObject = null;
    }
    
    private LuaFunction funcOnStartCast = null;
    private LuaFunction funcOnEndCast = null;
    private LuaFunction funcOnCasting = null;
    private LuaFunction funcOnUpdate = null;
    

    protected override void OnFree()
    {
        if (tableObject == null) return;
        var tableObjectFunc = tableObject.GetLuaFunction("OnFree");
        if (tableObjectFunc != null) {
            tableObjectFunc.Call<LuaTable, SkillLua>(tableObject, this);
        }
    }
    
    protected override void OnInit()
    {
        if (tableObject == null) return;
        var tableObjectFunc = tableObject.GetLuaFunction("OnInit");
        if (tableObjectFunc != null) {
            tableObjectFunc.Call<LuaTable,SkillLua>(tableObject, this);
        }
    }
    
    protected override bool OnCasting() {
    	// The base check must pass first. The Lua hook's boolean then decides, and without a hook
    	// casting proceeds.
    	if (!base.OnCasting()) {
    		return false;
    	}
        if (tableObject != null && funcOnCasting != null) {
        	return funcOnCasting.Invoke<LuaTable, SkillLua, bool>(tableObject, this);
        }
        return true;
    }
    
    protected override void OnEndCast() {
        if (tableObject != null && funcOnEndCast != null) {
            funcOnEndCast.Call<LuaTable, SkillLua>(tableObject, this);
        }
    }
    
    protected override void OnStartCast() { 
        if (tableObject != null && funcOnStartCast != null) {
            funcOnStartCast.Call<LuaTable, SkillLua>(tableObject, this);
        }
    }

    override public void OnUpdate() {
    	// The base update runs before the Lua hook on each call.
    	base.OnUpdate();
    	if (tableObject != null && funcOnUpdate != null) {
    		funcOnUpdate.Call<LuaTable, SkillLua>(tableObject, this);
    	}
    }
    
    protected override void OnNew()
    {
        if (tableObject == null) return;
        var tableObjectFunc = tableObject.GetLuaFunction("OnNew");
        if (tableObjectFunc != null) {
            tableObjectFunc.Call<LuaTable, SkillLua>(tableObject, this);
        }
    }
}
