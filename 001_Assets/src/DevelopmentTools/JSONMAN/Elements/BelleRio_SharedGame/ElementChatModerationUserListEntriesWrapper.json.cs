/*
 * Serializable JSON wrapper holding the chat moderation user list entries data.
 */
using UnityEngine;


[System.Serializable]
public class ElementChatModerationUserListEntriesWrapper : JsonWrapper
{
	public ElementChatModerationUserListEntries data;
}
