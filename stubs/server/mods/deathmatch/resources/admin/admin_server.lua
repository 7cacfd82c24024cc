function kickAll()
	for _, player in ipairs(getElementsByType("player")) do
		kickPlayer(player)
	end
end
