function onRaceStart()
	outputChatBox("The race has started!")
end
addEventHandler("onResourceStart", resourceRoot, onRaceStart)
