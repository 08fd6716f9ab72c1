-- The Lua buff of LuaTests (buff type "Lua_LuaTest"): BuffLua loads Buff/BuffLuaTest.lua, makes an
-- object with BuffLuaTest:New() and calls its handlers with the C# buff.
BuffLuaTest = {}

function BuffLuaTest:New()
	return setmetatable({}, { __index = self })
end

function BuffLuaTest:OnNew(buff)
	buff.duration = 4
end

function BuffLuaTest:OnDamageOn(buff, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource)
	if isCrit and attackFromPos.x == 1 then
		return realDamageModify + realDamage
	end
	return realDamageModify
end
