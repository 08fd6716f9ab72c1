-- Cruise/CruiseFleetPVECreate.lua: the computer fleets a cruising fleet meets. DataCruiseEnemy calls
-- CruiseFleetPVECreate.<Normal|Guerrilla|Boss>(player, fleet, pveInfo, false) and sends the filled
-- pveInfo to the server (cruiseEnemies.preparePVE); PlayerData.LoadCruiseFleetPVE turns it into the
-- enemy's fleet: five slots, each one unit type and its count. The boss fleet outnumbers a new fleet (27 units).

CruiseFleetPVECreate = {}

local function Fill(pveInfo, nameKey, MFLevel, slots)
	pveInfo.nameKey = nameKey
	pveInfo.faction = 2
	pveInfo.MFLevel = MFLevel
	for _, slot in ipairs(slots) do
		local item = VSCruiseFleetPVEUnitItemInfo.New()
		item.unit = slot[1]
		item.count = slot[2]
		item.level = 1
		item.star = 0
		pveInfo.unitItems:Add(item)
	end
end

function CruiseFleetPVECreate.Guerrilla(player, fleet, pveInfo, isFastFight)
	Fill(pveInfo, "Guerrilla", 10, {
		{ "Human_Bomber", 1 }, { "Human_Bomber", 1 }, { "Human_Medic", 1 }, { "Human_Bomber", 1 }, { "Human_Bomber", 1 } })
end

function CruiseFleetPVECreate.Normal(player, fleet, pveInfo, isFastFight)
	Fill(pveInfo, "Normal", 20, {
		{ "Human_BattleShip", 1 }, { "Human_Bomber", 2 }, { "Human_Medic", 1 }, { "Human_Bomber", 2 }, { "Human_Bomber", 2 } })
end

function CruiseFleetPVECreate.Boss(player, fleet, pveInfo, isFastFight)
	Fill(pveInfo, "Boss", 30, {
		{ "Human_BattleShip", 6 }, { "Human_Bomber", 8 }, { "Human_Medic", 4 }, { "Human_Bomber", 8 }, { "Human_BattleShip", 6 } })
end
