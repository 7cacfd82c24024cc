outputChatBox("Admin panel loaded")
