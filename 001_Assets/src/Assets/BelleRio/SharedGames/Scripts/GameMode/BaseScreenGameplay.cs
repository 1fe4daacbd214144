using UnityEngine;
using System.Collections;
using SharedGameData;


/// <summary>
/// Screen base for gameplay: shows a short-lived chat ticker and an unread-count badge.
/// gameInstance is set on spawn, and the gameData and myPlayerData accessors need it set.
/// </summary>
[AddComponentMenu("")]
public class BaseScreenGameplay : PoolScreen
{
    public GameObject panel_chatMessage;
    public QUALARAText text_chatMessage;
    public QUALARAText text_chatMessageCount;

    private ScreenChat screenChat;

    protected GameInstance gameInstance;


    // ======================================================================
    protected GameData gameData
    {
        get {return gameInstance.gameData;}
    }

    // ======================================================================
    protected PlayerData myPlayerData
    {
        get {return gameInstance.myPlayerData;}
    }


    // ======================================================================
    public override void OnScreenSpawn()
    {
        // initialize references to game classes
        gameInstance = BaseGame.ActiveGameInstance;

        BaseGame.MyStartingRankTitle = BaseGame.MyRank.title;
    }

    // ======================================================================
    public override void OnDespawn()
    {
        // Unity's bool test is false for both an unassigned and a destroyed object, so despawn
        // works without a chat screen.
        if (screenChat)
        {
            screenChat.Despawn();
        }

        CleanupChatMessage();
    }

    // ======================================================================
    protected virtual void ToggleGameInstanceCallbacks(bool isSubscribing)
    {
        // Calls must be paired: subscribing twice makes each handler run twice, while removing a
        // handler that was never added does nothing.
        if (isSubscribing)
        {
            gameInstance.ChatMessageCountUpdated += RefreshChatButton;
            gameInstance.ReceivedGameChat += GotChatMessage;
            gameInstance.ReceivedTournamentChat += GotTournamentChatMessage;
        }
        else
        {
            gameInstance.ChatMessageCountUpdated -= RefreshChatButton;
            gameInstance.ReceivedGameChat -= GotChatMessage;
            gameInstance.ReceivedTournamentChat -= GotTournamentChatMessage;
        }
    }

    // ======================================================================
    private void CleanupChatMessage()
    {
        panel_chatMessage.SetActive(false);
        // Stopping by name only stops coroutines started by name, which is why the ticker is
        // started with the same string.
        StopCoroutine("ChatMessageDelay");
    }

    // ======================================================================
    private IEnumerator ChatMessageDelay()
    {
        yield return new WaitForSeconds(5.0f);

        panel_chatMessage.SetActive(false);
    }

    // ======================================================================
    private void GotTournamentChatMessage(ChatMessage chatMessage)
    {
        if (BaseGame.ActiveGameInstance.gameModeData.allowTournamentChat)
        {
            DoChatMessage(chatMessage);
        }
    }

    // ======================================================================
    private void GotChatMessage(ChatMessage chatMessage)
    {
        if (BaseGame.ActiveGameInstance.gameModeData.allowGameChat)
        {
            DoChatMessage(chatMessage);
        }
    }

    // ======================================================================
    private void DoChatMessage(ChatMessage chatMessage)
    {
        // no point to show the ticker if the chat screen is up
        if (screenChat.gameObject.activeSelf)
        {
            return;
        }

        // Restart the timer so each new message stays up for the full 5 seconds rather than
        // vanishing when an earlier timer ends.
        StopCoroutine("ChatMessageDelay");
        panel_chatMessage.SetActive(true);

        // figure out the proper ticker text
        string tickerText = ScreenChat.FormatSender(chatMessage.sender) + ": ";
        // no easy way to tell if it will be too long, so first try it in sender display name form
        string senderNameText = ScreenChat.GetSenderDisplayName(chatMessage.sender) + ": " + chatMessage.message;

        // The cut length uses the raw sender length plus ": ". For a 10-character sender that is
        // 12, so the message is cut to 20 characters and "..." is added.
        if (senderNameText.Length > 32)
        {
            int safeLength = chatMessage.sender.Length + 2;
            // Max keeps the length from going negative when the sender has 30 or more characters,
            // and Min keeps it within a shorter message.
            tickerText += chatMessage.message.Substring(0, Mathf.Min(Mathf.Max(0, 32 - safeLength), chatMessage.message.Length)) + "...";
        }
        else
        {
            // sender name showing this is fine
            tickerText += chatMessage.message;
        }

        text_chatMessage.SetUnlocalizedText(tickerText);

        text_chatMessage.LateUpdate();

        StartCoroutine("ChatMessageDelay");
    }

    // ======================================================================
    private void RefreshChatButton()
    {
        // The badge shows only when there are unread messages and the chat screen is hidden.
        text_chatMessageCount.gameObject.SetActive(gameInstance.newChatMessages > 0 && !screenChat.gameObject.activeSelf);
        // Capped for display, so 150 unread shows "99".
        text_chatMessageCount.SetUnlocalizedText(Mathf.Min(gameInstance.newChatMessages, 99).ToString());
    }

    // ======================================================================
    private void ToggleChat()
    {
        if (screenChat.gameObject.activeSelf)
        {
            screenChat.gameObject.SetActive(false);
        }
        else if (gameInstance != null && gameInstance.gameModeEntry.allowGameChat)
        {
            screenChat.Activate();
            screenChat.FocusOnLastEntry();
        }

        // Opening or closing chat both hide the ticker and zero the unread count, then refresh so
        // the badge hides.
        CleanupChatMessage();

        gameInstance.ClearNewChatMessages();
        RefreshChatButton();
    }

}
