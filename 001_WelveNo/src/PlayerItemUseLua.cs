/*
 * Adapts Lua item scripts to IPlayerItemUse: the functions PlayerItemUse.<name>_Use and
 * PlayerItemUse.<name>_UseCheck are looked up once, at construction.
 */
using CibaLua;
using WelveNo;
using LuaInterface;

public class PlayerItemUseLua : IPlayerItemUse
{
    public string itemName;
    private LuaFunction funcUse;
    private LuaFunction funcUseCheck;

    public PlayerItemUseLua(string itemName)
    {
        this.itemName = itemName;

        funcUse = CibaLuaManager.instance.GetFunction("PlayerItemUse." + itemName + "_Use");
        funcUseCheck = CibaLuaManager.instance.GetFunction("PlayerItemUse." + itemName + "_UseCheck");
    }

    public void Use(CibaNetButton button)
    {
        if (funcUse != null)
            funcUse.Call(button);
    }

    public bool UseCheck(CibaNetButton button)
    {
        if (funcUseCheck != null)
            return funcUseCheck.Invoke<CibaNetButton, bool>(button);
        // A missing check function blocks use, while a missing use function does nothing.
        return false;
    }
}
