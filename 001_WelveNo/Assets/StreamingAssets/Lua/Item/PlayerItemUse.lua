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

-- PartChest: the part chests bought so far; using it opens the shop at the part chest.
function PlayerItemUse.PartChest_UseCheck(button)
	return true
end

function PlayerItemUse.PartChest_Use(button)
	LobbyPageManager.instance:Show("Shop", "Chest", "Chest_Part")
end
