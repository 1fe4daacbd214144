/*
 * Holds one tournament match: a slot array of player ids sized at construction, the winner, game
 * and transmit ids, whose turn it is, and the bracket and slot the winner advances into. Players
 * enter by explicit slot or by taking the first empty slot, and the array grows by one when no
 * slot is free. Removal nulls a slot rather than shrinking the array. A slot counts as empty when
 * it is null or an empty string, and lookups skip null slots.
 */
using System;

namespace SharedGameData
{
    [Serializable]
    public class TournamentBracket
    {
        public string[] playerIds;
        public string winnerId = "";
        public string transmitId;
        public string gameId = "";
        public string currentPlayersTurn = "";
        public TournamentBracket winnerBracket;
        public int winnerBracketSlot;

        public TournamentBracket(string transmitId, int playersPerBracket)
        {
            this.transmitId = transmitId;
            playerIds = new string[playersPerBracket];
        }

        public void AssignPlayerToSlot(string playerId, int slot)
        {
            // An out-of-range slot is ignored without any signal, so the caller cannot tell the
            // assignment failed.
            if (slot < 0 || slot >= playerIds.Length)
                return;
            playerIds[slot] = playerId;
        }

        public void AddPlayer(string playerId)
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (string.IsNullOrEmpty(playerIds[i]))
                {
                    playerIds[i] = playerId;
                    return;
                }
            }

            // None of the slots were free so add a new slot
            string[] newPlayerIds = new string[playerIds.Length + 1];
            for (int i = 0; i < playerIds.Length; ++i)
            {
                newPlayerIds[i] = playerIds[i];
            }
            // For example, a full two-slot bracket becomes three slots with the new id last, so
            // its size no longer matches playersPerBracket.
            newPlayerIds[newPlayerIds.Length - 1] = playerId;
            playerIds = newPlayerIds;
        }

        public bool RemovePlayer(string playerId)
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (playerIds[i] == playerId)
                {
                    // Nulling the slot instead of shifting keeps the other players' slot indices
                    // stable, and AddPlayer can refill it later.
                    playerIds[i] = null;
                    return true;
                }
            }
            return false;
        }

        public bool Contains(string playerId)
        {
            if (playerIds == null)
                return false;
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (playerIds[i] != null && playerIds[i].Equals(playerId))
                    return true;
            }
            return false;
        }

        public bool IsFull()
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (string.IsNullOrEmpty(playerIds[i]))
                    return false;
            }
            return true;
        }

        public int GetPlayerSlot(string playerId)
        {
            if (playerIds == null)
                return -1;
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (playerIds[i] != null && playerIds[i].Equals(playerId))
                    return i;
            }
            return -1;
        }

        public override string ToString()
        {
            if (playerIds == null)
                return "null";
            string ret = "";
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (i > 0)
                    ret += " vs. ";
                // Empty slots print as ???, so a two-slot bracket with one player prints that id
                // followed by " vs. ???".
                ret += string.IsNullOrEmpty(playerIds[i])
                    ? "???"
                    : playerIds[i];
            }
            return ret;
        }
    }

}
