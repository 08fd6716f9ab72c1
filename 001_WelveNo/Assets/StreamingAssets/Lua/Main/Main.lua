-- Main/Main.lua: VSFirstLoading runs this file (CibaLuaManager.DoFile("Main/Main")) once the game
-- data has loaded and then calls Main(); VSLobbyMain calls LobbyStart() each time the lobby opens.

require "Cruise/CruiseFleetPVECreate"
require "Item/PlayerItemUse"

function Main()
end

function LobbyStart()
end
