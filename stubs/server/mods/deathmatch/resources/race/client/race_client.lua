addEventHandler("onClientResourceStart", resourceRoot, function()
	outputChatBox("Welcome to the race")
end)
