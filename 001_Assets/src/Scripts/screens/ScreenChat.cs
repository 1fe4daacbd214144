/*
 * Shows a chat panel with separate game and tournament logs. Activate subscribes to the active
 * game instance's chat events and to the button callbacks, then fills the log. Deactivate undoes
 * those subscriptions and clears the list. Incoming messages for the selected mode become list
 * elements, while messages for the other mode only tint that mode's tab. Text starting with a
 * slash is parsed as a command and logged rather than sent.
 */
using System;
using UnityEngine;
using SharedGameData;

public class ScreenChat : PoolScreen
{
	public QUALARAList chatlog;
	public QUALARATextInputField textfield;
	public QUALARAButton sendButton;
	public QUALARAButton reportButton;

	public QUALARAButtonBase button_close;
	
	public QUALARAButton gameChatTab;
	public QUALARAButton tournamentChatTab;
	
	ChatMode chatMode;
	
	public QUALARAColor color_tabStandard;
	public QUALARAColor color_tabUnread;
	
	bool initialized = false;
	
	GameInstance gameInstance;
	
	PoolRef newChatEntry;

	/// <summary>
	/// The initialized flag keeps handlers from being added twice when Activate runs again before
	/// Deactivate; a repeat call only shows the object again.
	/// </summary>
	public void Activate()
	{
		if (initialized == false)
		{
			// Stored so Deactivate unsubscribes from the same instance even if the active one
			// changes later.
			gameInstance = BaseGame.ActiveGameInstance;
			gameInstance.ClearNewChatMessages();
			
			gameInstance.ReceivedGameChat += ReceivedGameChat;
			gameInstance.ReceivedTournamentChat += ReceivedTournamentChat;
			
			sendButton.clickCallback += CommandSendChat;
			reportButton.clickCallback += ReportChat;
			gameChatTab.clickCallback += SelectGameChat;
			tournamentChatTab.clickCallback += SelectTournamentChat;
			
			button_close.clickCallback += CloseScreen;
			
			chatMode = ChatMode.Game;
			UpdateChatTabs();
			
			LoadLog();
			
			initialized = true;
		}
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Also reached through the close button; removing C# delegates that were never added has no
	/// effect.
	/// </summary>
	public void Deactivate()
	{
		if (gameInstance != null)
		{
			gameInstance.ClearNewChatMessages();
			
			gameInstance.ReceivedGameChat -= ReceivedGameChat;
			gameInstance.ReceivedTournamentChat -= ReceivedTournamentChat;
		}
		
		sendButton.clickCallback -= CommandSendChat;
		reportButton.clickCallback -= ReportChat;
		gameChatTab.clickCallback -= SelectGameChat;
		tournamentChatTab.clickCallback -= SelectTournamentChat;
			
		button_close.clickCallback -= CloseScreen;
		
		ClearLog();
		
		// Reset so the next Activate subscribes again and reloads the log.
		initialized = false;
		
		gameObject.SetActive(false);
	}
	
	void CloseScreen()
	{
		Deactivate();
	}
	
	void ClearLog()
	{
		chatlog.Clear();
	}
	
	void LoadLog()
	{
		// Clears first, so switching tabs replaces the list instead of appending to it.
		ClearLog();
		if (BaseGame.ActiveGameInstance.gameData != null)
		{
			switch (chatMode)
			{
			case ChatMode.Game:
				// Replays stored messages through the same handler as live ones, so history and
				// new messages are displayed the same way.
				foreach (ChatMessage chatMessage in BaseGame.ActiveGameInstance.gameData.chatData.messages)
				{
					ReceivedGameChat(chatMessage);
				}
				break;
			case ChatMode.Tournament:
				foreach (ChatMessage chatMessage in BaseGame.ActiveGameInstance.tournamentData.chatData.messages)
				{
					ReceivedTournamentChat(chatMessage);
				}
				break;
			}
		}
		FocusOnLastEntry();
	}
	
	void ReportChat()
	{
		if (chatMode == ChatMode.Tournament)
		{
			BaseGame.ActiveGameInstance.ReportTournamentChat();
			// The notice is added locally with an empty sender, which FormatSender renders as
			// System.
			ChatMessage myMessage = new ChatMessage(string.Empty, string.Empty, "Chat has been reported", DateTime.Now);
			ReceivedTournamentChat(myMessage);
		}
		else
		{
			BaseGame.ActiveGameInstance.ReportGameChat();
			ChatMessage myMessage = new ChatMessage(string.Empty, string.Empty, "Chat has been reported", DateTime.Now);
			ReceivedGameChat(myMessage);
		}
	}
	
	void CommandSendChat()
	{
		string chatText = textfield.GetText();
		// Empty input is ignored and the field is left as is.
		if (chatText != string.Empty)
		{
			if (chatText.StartsWith("/"))
			{
				string[] words = chatText.Split(' ');
				string command = words[0];
				// Example: "/ignore player2" gives the command "/ignore" and the rest "player2"; a
				// bare "/report" has no trailing text, so the rest is empty.
				string restOfString = chatText.Length > command.Length ? chatText.Substring(command.Length+1) : string.Empty;
				
				HandleCommand(command, restOfString);
			}
			else
			{
				switch (chatMode)
				{
				case ChatMode.Game:
					BaseGame.ActiveGameInstance.SendGameChat(chatText);
					break;
				case ChatMode.Tournament:
					BaseGame.ActiveGameInstance.SendTournamentChat(chatText);
					break;
				}
			}
			textfield.SetText(string.Empty);
		}
	}
	
	/// <summary>
	/// Commands are matched exactly; unknown ones are dropped, and known ones are only logged.
	/// </summary>
	void HandleCommand(string command, string restOfString)
	{
		switch (command)
		{
		case "/message":
			string[] words = restOfString.Split(' ');
			string recipient = words[0];
			// Example: a rest of "player2 hi there" gives the recipient "player2" and the message
			// "hi there".
			string message = restOfString.Length > recipient.Length ? restOfString.Substring(recipient.Length+1) : string.Empty;
			Print.Log("Messaging " + recipient + "\n Message: " + message);
			break;
		case "/report":
			Print.Log("Reporting " + restOfString);
			break;
		case "/ignore":
			Print.Log("Ignoring " + restOfString);
			break;
		}
	}
	
	/// <summary>
	/// Only messages for the selected mode become list elements; the other mode's tab is tinted to
	/// mark unread messages.
	/// </summary>
	void ReceivedGameChat(ChatMessage chatMessage)
	{
		if (chatMode == ChatMode.Game)
		{
			ElementChatEntry chatEntry = new ElementChatEntry();
			chatEntry.sender = FormatSender(chatMessage.sender);
			chatEntry.message = chatMessage.message;
			
			newChatEntry = chatEntry.SpawnOrStubPrefab();
			chatlog.AddListElement(newChatEntry);
			FocusOnLastEntry();
		}
		else //Unread messages
		{
			gameChatTab.GetComponent<QUALARAImage>().SetColor(color_tabUnread.color);
		}
	}
	
	void ReceivedTournamentChat(ChatMessage chatMessage)
	{
		if (chatMode == ChatMode.Tournament)
		{
			ElementChatEntry chatEntry = new ElementChatEntry();
			chatEntry.sender = FormatSender(chatMessage.sender);
			chatEntry.message = chatMessage.message;
			
			newChatEntry = chatEntry.SpawnOrStubPrefab();
			chatlog.AddListElement(newChatEntry);
			FocusOnLastEntry();
		}
		else //Unread messages
		{
			tournamentChatTab.GetComponent<QUALARAImage>().SetColor(color_tabUnread.color);
		}
	}
	
	/// <summary>
	/// Builds a color tag followed by the display name; for example, the local user's own name gets
	/// the mine color tag followed by "You".
	/// </summary>
	public static string FormatSender(string sender)
	{
		string s;
		if (sender == string.Empty)
		{
			s = QUALARATextData.HEXTagFromColor(GlobalOptions.instance.color_chatSystem.color);	
		}
		else if (sender == BaseGame.MyUserName)
		{
			s = QUALARATextData.HEXTagFromColor(GlobalOptions.instance.color_chatMine.color);
		}
		else
		{
			s = QUALARATextData.HEXTagFromColor(GlobalOptions.instance.color_chatTheirs.color);
		}
		s+= GetSenderDisplayName(sender);
		return s;
	}
	
	public static string GetSenderDisplayName(string sender)
	{
		if (sender == string.Empty) return "System";
		if (sender == BaseGame.MyUserName) return "You";
		return sender;
	}
	
	public void FocusOnLastEntry()
	{
		chatlog.PrepareListClean(newChatEntry, true);
	}
	
	void UpdateChatTabs()
	{
		bool allowT = BaseGame.ActiveGameInstance.gameModeData.allowTournamentChat;
		bool allowG = BaseGame.ActiveGameInstance.gameModeData.allowGameChat;
		// Both tabs appear only when game and tournament chat are both allowed; with one or
		// neither allowed, the tabs stay hidden.
		bool allowB = allowG && allowT;
		
		gameChatTab.gameObject.SetActive(allowB);
		
		tournamentChatTab.gameObject.SetActive(allowB);
		
		// The current mode's tab is disabled, leaving only the other tab clickable.
		gameChatTab.SetDisabled(!(chatMode == ChatMode.Game));
		tournamentChatTab.SetDisabled(!(chatMode == ChatMode.Tournament));
	}
	
	void SelectGameChat()
	{
		chatMode = ChatMode.Game;
		UpdateChatTabs();
		LoadLog();
	}
	
	void SelectTournamentChat()
	{
		chatMode = ChatMode.Tournament;
		UpdateChatTabs();
		LoadLog();
	}
}
