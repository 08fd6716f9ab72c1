-- Main/Main.lua: VSFirstLoading runs this file (CibaLuaManager.DoFile("Main/Main")) once the game
-- data has loaded and then calls Main(); VSLobbyMain calls LobbyStart() each time the lobby opens.

function Main()
end

function LobbyStart()
end
