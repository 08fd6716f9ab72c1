-- Item/PlayerItemUse.lua: the uses of the player items marked luaUse in Data/Define/PlayerItem.
-- PlayerItemUseLua (ItemInfoPanel's use button) calls PlayerItemUse.<item>_UseCheck(button), then
-- PlayerItemUse.<item>_Use(button).
PlayerItemUse = {}

-- BlueprintChest: the chests bought so far; using it opens the shop at the blueprint chest.
function PlayerItemUse.BlueprintChest_UseCheck(button)
	return true
end

function PlayerItemUse.BlueprintChest_Use(button)
	LobbyPageManager.instance:Show("Shop", "Chest", "Chest_Blueprint")
end
