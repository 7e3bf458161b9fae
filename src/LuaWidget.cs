/*
 * Binds a UI widget to a Lua module through XLua. Start builds a per-widget environment table
 * whose metatable falls back to the Lua globals, exposes the widget as self, requires the module
 * named by luaScript into that table, and reads its start, update and ondestroy functions. Update
 * and OnDestroy call those functions when they exist, so luaScript must be set before Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using XLua;

[LuaCallCSharp]
public class LuaWidget : IUIWidget
{
    private System.Action luaUpdate;
    private System.Action luaOnDestroy;
    public string luaScript{
        get;
        set;
    }

    private LuaTable scriptEnv;
    private void Start()
    {
        var globalState = MonoBehaviourSingleton<GameScript>.GetSingleton().Global;
        scriptEnv = globalState.NewTable();
        LuaTable meta = globalState.NewTable();
        meta.Set("__index", globalState.Global);
        scriptEnv.SetMetaTable(meta);
        // Disposing releases only the C# handle; the metatable stays attached on the Lua side.
        meta.Dispose();
        scriptEnv.Set("self", this);
        globalState.DoString("require '"+luaScript+"'", "LuaBehaviour", scriptEnv);
        System.Action luaStart = scriptEnv.Get<System.Action>("start");
        scriptEnv.Get("update", out luaUpdate);
        scriptEnv.Get("ondestroy", out luaOnDestroy);

        if(luaStart != null)
        {
            luaStart();
        }
    }

    private void Update()
    {
        if (luaUpdate != null)
        {
            luaUpdate();
        }
    }

    private void OnDestroy()
    {
        if (luaOnDestroy != null)
        {
            luaOnDestroy();
        }
        luaOnDestroy = null;
        luaUpdate = null;
        // Callbacks are cleared before the table is disposed so none can reach it afterwards.
        // A widget destroyed before its Start has no table.
        if (scriptEnv != null) scriptEnv.Dispose();
    }

}
