/*
 * Holds the shared state of a bracket tournament and stores it in a PlayerIO DatabaseObject or a
 * binary stream. The state is made of slot-indexed player arrays, a list of rounds of brackets,
 * chat and game mode settings. Construct reads the sizes from gameModeData and calls the
 * subclass's Initialize, which builds the rounds. It then sizes the player arrays from the first
 * round's bracket count times players per bracket. Players join random free slots, are seated into
 * first-round brackets, and are found by scanning every bracket of every round. Both load paths
 * restore gameModeData and call Construct before filling per-slot and per-bracket values, so the
 * stored layout must match what Initialize rebuilds.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using System.IO;

namespace SharedGameData
{
    /// <summary>
    /// Subclasses build the round layout in Initialize; the Load and Save calls run last in the
    /// database methods, so subclass fields follow the base fields.
    /// </summary>
    [Serializable]
    public abstract class BaseTournamentData : BaseData
    {
        /// <summary>
        /// Stored under the "chatData" key, and as a length-prefixed block at the very end of the
        /// binary form.
        /// </summary>
        public ChatData chatData = new ChatData();

        /// <summary>
        /// Taken from the UTC clock when the object is created, and replaced on database load only
        /// when a "creationTime" key exists.
        /// </summary>
        public DateTime creationTime = DateTime.UtcNow;
        public DateTime completionTime = DateTime.MinValue;
        /// <summary>
        /// Supplies playersPerGame and numberOfRounds, which Construct copies; both load paths
        /// replace this object before calling Construct.
        /// </summary>
        public GameModeServerData gameModeData = new GameModeServerData();
        public TournamentState tournamentState;
        public int gameMode = 0;
        public string creatorId = "";

        /// <summary>
        /// playerIds, playerNames and rematchRequests are parallel arrays indexed by slot and sized
        /// in Construct; a null or empty id marks a free slot.
        /// </summary>
        public string[] playerIds;
        public string[] playerNames;
        public bool[] rematchRequests;

        public string tournamentId = "";
        /// <summary>
        /// Null until Construct runs; Initialize is expected to fill it.
        /// </summary>
        public List<TournamentRound> rounds;
        /// <summary>
        /// Index read by GetActiveRound; Restart resets it to 0.
        /// </summary>
        public int activeRoundIndex = 0;
        /// <summary>
        /// The defaults of this field and the next stand only until Construct overwrites them from
        /// gameModeData.
        /// </summary>
        public int playersPerBracket = 2;
        public int numberOfRounds = 1;

        /// <summary>
        /// Seeded from the millisecond part of the local clock, a value from 0 to 999; used only to
        /// pick a free slot in AddPlayerToTournament.
        /// </summary>
        protected System.Random random = new System.Random(DateTime.Now.Millisecond);

        /// <summary>
        /// Called by Construct once rounds is an empty list; it must add at least one round with
        /// brackets, because Construct then reads rounds[0].
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Builds the layout from gameModeData. Invalid counts log an error and return before
        /// anything is allocated, leaving rounds and the player arrays as they were. Example:
        /// playersPerGame 2 with Initialize giving round 0 four brackets yields 8 slots in each
        /// player array.
        /// </summary>
        public void Construct()
        {
            playersPerBracket = gameModeData.playersPerGame;
            numberOfRounds = gameModeData.numberOfRounds;

            if (numberOfRounds < 1)
            {
                Print.Log("Error, cannot create Tournament with less than 1 round");
                return;
            }

            if (playersPerBracket < 1)
            {
                Print.Log("Error, cannot create Tournament with less than 1 players per bracket");
                return;
            }

            // The capacity only reserves space; the list is empty until Initialize adds rounds.
            rounds = new List<TournamentRound>(numberOfRounds);
            Initialize();

            // Assume the number of brackets in the first round is the total number of bracket slots
            playerIds = new string[rounds[0].brackets.Count * playersPerBracket];
            // The name and rematch arrays take the same length, so a slot index is valid in all
            // three arrays.
            playerNames = new string[playerIds.Length];
            rematchRequests = new bool[playerIds.Length];
        }

        /// <summary>
        /// Resets results for a new run. It clears rematch flags, winners, game ids and turn
        /// markers, but keeps playerIds and first-round seating, so the same players start round 0
        /// again; transmitId is left as is.
        /// </summary>
        public void Restart()
        {
            ClearRematchRequests();

            for (int i = 0; i < rounds.Count; ++i)
            {
                TournamentRound round = rounds[i];
                for (int j = 0; j < rounds[i].brackets.Count; ++j)
                {
                    TournamentBracket bracket = round.brackets[j];
                    bracket.winnerId = null;
                    bracket.gameId = "";
                    bracket.currentPlayersTurn = "";

                    // Clear out player ids from all brackets but first round
                    if (i != 0)
                        bracket.playerIds = new string[bracket.playerIds.Length];
                }
            }

            activeRoundIndex = 0;
            tournamentState = TournamentState.WaitingForMorePlayers;
        }

        /// <summary>
        /// Acts only when the id occupies a slot, and only on the first such slot. It nulls the id
        /// in every bracket of every round that contains it, then frees the slot and clears its
        /// name and rematch flag.
        /// </summary>
        public void RemovePlayer(string playerId, bool removeFromBrackets = false)
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (playerIds[i] == playerId)
                {
                    var brackets = GetBracketsForPlayer(playerId);
                    for (int b = 0; b < brackets.Count; ++b)
                    {
                        for (int p = 0; p < brackets[b].playerIds.Length; ++p)
                        {
                            if (brackets[b].playerIds[p] == playerId)
                                brackets[b].playerIds[p] = null;
                        }
                    }

                    playerIds[i] = null;
                    playerNames[i] = null;
                    rematchRequests[i] = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Every slot must have asked, empty slots included; an empty slot holds false, so one free
        /// slot blocks a rematch. On a zero-length array this returns true.
        /// </summary>
        public bool CanRematch()
        {
            for (int i = 0; i < rematchRequests.Length; ++i)
            {
                if (!rematchRequests[i])
                    return false;
            }
            return true;
        }

        public void ClearRematchRequests()
        {
            for (int i = 0; i < rematchRequests.Length; ++i)
            {
                rematchRequests[i] = false;
            }
        }

        /// <summary>
        /// Marks the first slot whose id equals playerId; an id that holds no slot is ignored.
        /// </summary>
        public void GotRematchRequest(string playerId)
        {
            int playerIdx = -1;
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (playerIds[i] == playerId)
                {
                    playerIdx = i;
                    break;
                }
            }

            if (playerIdx > -1)
            {
                rematchRequests[playerIdx] = true;
            }
        }

        /// <summary>
        /// Returns the flag of the first matching slot, or false when the id holds no slot.
        /// </summary>
        public bool HasRematchRequest(string playerId)
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (playerIds[i] == playerId)
                {
                    return rematchRequests[i];
                }
            }
            return false;
        }
        
        /// <summary>
        /// A slot counts as free when its id is null or empty. Nothing checks whether the id is
        /// already present, so the same id can take two slots. Example: slots [a, null, b, ""] give
        /// candidates [1, 3], and random.Next(0, 2) picks one of them.
        /// </summary>
        public bool AddPlayerToTournament(string playerId, string playerName)
        {
            // Get all free player slots
            List<int> availableSlots = new List<int>();

            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (string.IsNullOrEmpty(playerIds[i]))
                {
                    availableSlots.Add(i);
                }
            }

            if (availableSlots.Count == 0)
                return false; // No free slots available

            // Pick a random slot from the list
            var chosenSlot = availableSlots[random.Next(0, availableSlots.Count)];
            playerIds[chosenSlot] = playerId;
            playerNames[chosenSlot] = playerName;
            return true;
        }

        /// <summary>
        /// Empty slots are skipped, so a null or empty playerId never matches and the result is
        /// null.
        /// </summary>
        public string GetPlayerName(string playerId)
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (!string.IsNullOrEmpty(playerIds[i]) && playerIds[i].Equals(playerId))
                    return playerNames[i];
            }
            return null;
        }

        /// <summary>
        /// Counts slots holding a non-empty id; IsFull compares this count with the slot total.
        /// </summary>
        public int GetNumberOfPlayers()
        {
            int ret = 0;
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (!string.IsNullOrEmpty(playerIds[i]))
                {
                    ++ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Takes the first bracket of the last round without bounds checks, so it throws if rounds
        /// or that round's brackets are empty.
        /// </summary>
        public TournamentBracket GetFinalBracket()
        {
            return rounds[rounds.Count - 1].brackets[0];
        }

        /// <summary>
        /// A bad round index is logged by GetRound and a bad bracket index here; both return null
        /// instead of throwing.
        /// </summary>
        public TournamentBracket GetBracket(int roundIndex, int bracketIndex)
        {
            TournamentRound round = GetRound(roundIndex);
            if (round == null)
                return null;
            if (bracketIndex < 0 || bracketIndex >= round.brackets.Count)
            {
                Print.Log("Error getting round[" + roundIndex + "].bracket at idx: " + bracketIndex + ", idx is out of bounds");
                return null;
            }
            return round.brackets[bracketIndex];
        }

        // Returns the brackets the player is in
        public List<TournamentBracket> GetBracketsForPlayer(string playerId)
        {
            List<TournamentBracket> ret = new List<TournamentBracket>();
            for (int i = 0; i < rounds.Count; ++i)
            {
                TournamentRound round = rounds[i];
                for (int b = 0; b < round.brackets.Count; ++b)
                {
                    if (round.brackets[b].Contains(playerId))
                    {
                        ret.Add(round.brackets[b]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gives null unless the tournament is InProgress; otherwise returns the first bracket,
        /// scanning earlier rounds first, that holds the player and has no winner yet.
        /// </summary>
        public TournamentBracket GetActiveBracketForPlayer(string playerId)
        {
            if (tournamentState != TournamentState.InProgress)
                return null;

            for (int i = 0; i < rounds.Count; ++i)
            {
                TournamentRound round = rounds[i];

                for (int b = 0; b < round.brackets.Count; ++b)
                {
                    if (round.brackets[b].Contains(playerId) && string.IsNullOrEmpty(round.brackets[b].winnerId))
                    {
                        return round.brackets[b];
                    }
                }
            }
            return null;
        }

        // Used to differentiate if the player is still in the tournament or not (they are in a bracket that does not have a winner)
        public TournamentBracket GetLatestBracketForPlayer(string playerId)
        {
            // The break below only ends the scan of the current round; later rounds are still
            // searched, so the result comes from the highest round that holds the player. Example:
            // round 0 bracket 1 has a winner and round 1 bracket 0 has none, so round 1 bracket 0
            // is returned.
            TournamentBracket ret = null;
            for (int i = 0; i < rounds.Count; ++i)
            {
                TournamentRound round = rounds[i];

                for (int b = 0; b < round.brackets.Count; ++b)
                {
                    if (round.brackets[b].Contains(playerId))
                    {
                        ret = round.brackets[b];

                        // If no winner is set, stop searching this round
                        if (string.IsNullOrEmpty(round.brackets[b].winnerId))
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Bounds-checked access that logs and returns null, so callers such as GetActiveRound and
        /// GetBracket must handle null.
        /// </summary>
        public TournamentRound GetRound(int roundIndex)
        {
            if (roundIndex < 0 || roundIndex >= rounds.Count)
            {
                Print.Log("Error getting round at idx: " + roundIndex + ", idx is out of bounds");
                return null;
            }
            return rounds[roundIndex];
        }

        public TournamentRound GetActiveRound()
        {
            return GetRound(activeRoundIndex);
        }

        /// <summary>
        /// Matches by reference, not by content; both outputs stay -1 when the bracket is null or
        /// not in any round.
        /// </summary>
        public void GetBracketIndices(TournamentBracket bracket, out int roundIndex, out int bracketIndex)
        {
            roundIndex = -1;
            bracketIndex = -1;
            if (bracket == null)
                return;

            for (int i = 0; i < rounds.Count; ++i)
            {
                for (int b = 0; b < rounds[i].brackets.Count; ++b)
                {
                    if (rounds[i].brackets[b] == bracket)
                    {
                        roundIndex = i;
                        bracketIndex = b;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Matches playerIds.Length only while round 0 keeps the bracket count it had when
        /// Construct ran; it throws if rounds is empty, because GetRound then returns null.
        /// </summary>
        public int GetNumberOfPlayerSlots()
        {
            // Assume the first round has full capacity
            TournamentRound firstRound = GetRound(0);
            return firstRound.brackets.Count * playersPerBracket;
        }

        public int GetNumberOfRounds()
        {
            return rounds.Count;
        }

        public bool IsFull()
        {
            return GetNumberOfPlayers() >= GetNumberOfPlayerSlots();
        }

        public bool IsPlayerInTournament(string playerId)
        {
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (!string.IsNullOrEmpty(playerIds[i]) && playerIds[i].Equals(playerId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the player's latest bracket and turns an empty transmitId into null;
        /// GetGameIDForPlayer below follows the same steps for gameId.
        /// </summary>
        public string GetTransmitIDForPlayer(string playerId)
        {
            TournamentBracket bracket = GetLatestBracketForPlayer(playerId);
            if (bracket == null)
                return null;

            if (!string.IsNullOrEmpty(bracket.transmitId))
            {
                return bracket.transmitId;
            }
            return null;
        }

        public string GetGameIDForPlayer(string playerId)
        {
            TournamentBracket bracket = GetLatestBracketForPlayer(playerId);
            if (bracket == null)
                return null;

            if (!string.IsNullOrEmpty(bracket.gameId))
            {
                return bracket.gameId;
            }
            return null;
        }

        /// <summary>
        /// Returns the first bracket in round and bracket order with that transmitId; an empty id
        /// returns null at once, so blank brackets never match.
        /// </summary>
        public TournamentBracket GetBracketFromTransmitId(string transmitId)
        {
            if (string.IsNullOrEmpty(transmitId))
                return null;

            for (int i = 0; i < rounds.Count; ++i)
            {
                TournamentRound round = rounds[i];
                for (int b = 0; b < round.brackets.Count; ++b)
                {
                    TournamentBracket bracket = round.brackets[b];
                    if (transmitId.Equals(bracket.transmitId))
                        return bracket;
                }
            }
            return null;
        }

        public TournamentBracket GetBracketFromGameId(string gameId)
        {
            if (string.IsNullOrEmpty(gameId))
                return null;

            for (int i = 0; i < rounds.Count; ++i)
            {
                TournamentRound round = rounds[i];
                for (int b = 0; b < round.brackets.Count; ++b)
                {
                    TournamentBracket bracket = round.brackets[b];
                    if (gameId.Equals(bracket.gameId))
                        return bracket;
                }
            }
            return null;
        }

        /// <summary>
        /// A game counts as complete when its bracket has a non-empty winnerId; unknown or empty
        /// game ids give false.
        /// </summary>
        public bool IsGameComplete(string gameId)
        {
            if (string.IsNullOrEmpty(gameId))
                return false;

            var bracket = GetBracketFromGameId(gameId);
            if (bracket == null)
                return false;

            return !string.IsNullOrEmpty(bracket.winnerId);
        }

        /// <summary>
        /// Seats the player in the first null seat of round 0, scanning brackets in order, and
        /// returns that bracket, or null when every seat is taken. Only null marks a free seat, not
        /// an empty string, and the player's slot in playerIds is not checked.
        /// </summary>
        public TournamentBracket PutPlayerIntoBracket(string playerId)
        {
            TournamentRound firstRound = rounds[0];

            for (int i = 0; i < firstRound.brackets.Count; ++i)
            {
                TournamentBracket bracket = firstRound.brackets[i];
                for (int j = 0; j < bracket.playerIds.Length; ++j)
                {
                    if (bracket.playerIds[j] == null)
                    {
                        Print.Log("seating player:  "+playerId);
                        bracket.playerIds[j] = playerId;
                        return bracket;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies slots in order into the first-round seats. Slot k goes to bracket k / seats per
        /// bracket at seat k % seats per bracket; with 2 seats, slot 3 lands in bracket 1, seat 1.
        /// Free slots are copied as null. More seats than slots would overrun playerIds.
        /// </summary>
        public void PutPlayersIntoBrackets()
        {
            int playerIndex = 0;

            // We assume there are enough bracket slots for all the players
            TournamentRound firstRound = rounds[0];

            for (int i = 0; i < firstRound.brackets.Count; ++i)
            {
                TournamentBracket bracket = firstRound.brackets[i];
                for (int j = 0; j < bracket.playerIds.Length; ++j)
                {
                    bracket.playerIds[j] = playerIds[playerIndex];
                    ++playerIndex;
                }
            }
        }

        #region Database

        /// <summary>
        /// Returns without changing anything if any required key is missing. numberOfRounds and
        /// playersPerBracket are only checked for presence; Construct takes their values from the
        /// loaded gameModeData. Construct must run after gameModeData is read and before the arrays
        /// are filled, because it allocates them.
        /// </summary>
        public override void LoadFromDatabaseObject(DatabaseObject dbObj)
        {
            if (!dbObj.Contains("gameModeData") ||
                !dbObj.Contains("gameMode") ||
                !dbObj.Contains("creatorId") ||
                !dbObj.Contains("numberOfRounds") ||
                !dbObj.Contains("playersPerBracket") ||
                !dbObj.Contains("state") ||
                !dbObj.Contains("activeRoundIndex")
                )
            {
                return;
            }

            this.tournamentId = dbObj.Key;
            this.gameModeData = new GameModeServerData();
            this.gameModeData.LoadFromDatabaseObject(dbObj.GetObject("gameModeData"));

            this.gameMode = dbObj.GetInt("gameMode");
            this.creatorId = dbObj.GetString("creatorId");

            Construct();

            if (dbObj.Contains("creationTime"))
                this.creationTime = dbObj.GetDateTime("creationTime");

            if (dbObj.Contains("completionTime"))
                this.completionTime = dbObj.GetDateTime("completionTime");

            this.tournamentState = (TournamentState)dbObj.GetInt("state");
            this.activeRoundIndex = dbObj.GetInt("activeRoundIndex");

            // Stored slot ids come back as saved, so a free slot saved as "" stays ""; the lookups
            // treat null and "" alike as empty.
            for (int i = 0; i < playerIds.Length; ++i)
            {
                if (dbObj.Contains("playerIds." + i))
                    playerIds[i] = dbObj.GetString("playerIds." + i);
                if (dbObj.Contains("playerNames." + i))
                    playerNames[i] = dbObj.GetString("playerNames." + i);
                if (dbObj.Contains("rematchRequests." + i))
                    rematchRequests[i] = dbObj.GetBool("rematchRequests." + i);
            }

            for (int i = 0; i < rounds.Count; ++i)
            {
                for (int b = 0; b < rounds[i].brackets.Count; ++b)
                {
                    // A bracket with no stored entry keeps the state Initialize gave it.
                    if (dbObj.Contains("round" + i + ".bracket" + b))
                    {
                        var bracket = rounds[i].brackets[b];

                        DatabaseObject obj = dbObj.GetObject("round" + i + ".bracket" + b);
                        // Reads seats until a "playerId.j" key is missing and turns "" back into
                        // null, so PutPlayerIntoBracket sees those seats as free again.
                        for (int j = 0; obj.Contains("playerId." + j); ++j)
                        {
                            string item = obj.GetString("playerId." + j);
                            if (item == "")
                                item = null;

                            bracket.playerIds[j] = item;
                        }

                        // These three values are taken as stored, so an empty winnerId still
                        // counts as no winner wherever IsNullOrEmpty is used.
                        bracket.winnerId = obj.GetString("winnerId");
                        bracket.transmitId = obj.GetString("transmitId");
                        bracket.gameId = obj.GetString("gameId");


                    }
                }
            }

            if (dbObj.Contains("chatData"))
                chatData.LoadFromDatabaseObject(dbObj.GetObject("chatData"));

            // Call overriden sub-logic
            Load(dbObj);
        }

        /// <summary>
        /// Writes every key that LoadFromDatabaseObject requires; null slot ids, names and bracket
        /// seats are stored as "".
        /// </summary>
        public override void SaveToDatabaseObject(DatabaseObject dbObj)
        {
            DatabaseObject gameModeDatabaseObject = new DatabaseObject();
            this.gameModeData.SaveToDatabaseObject(gameModeDatabaseObject);
            dbObj.Set("gameModeData", gameModeDatabaseObject);

            dbObj.Set("gameMode", this.gameMode);
            dbObj.Set("creatorId", this.creatorId);
            dbObj.Set("creationTime", this.creationTime);
            dbObj.Set("completionTime", this.completionTime);
            // The round count is taken from the actual list rather than the numberOfRounds field.
            dbObj.Set("numberOfRounds", rounds.Count);
            dbObj.Set("playersPerBracket", playersPerBracket);
            dbObj.Set("state", (int)tournamentState);
            dbObj.Set("activeRoundIndex", activeRoundIndex);

            for (int i = 0; i < playerIds.Length; ++i)
            {
                string item = playerIds[i];
                string name = playerNames[i];
                if (item == null)
                    item = "";

                if (name == null)
                    name = "";

                dbObj.Set("playerIds." + i, item);
                dbObj.Set("playerNames." + i, name);
                dbObj.Set("rematchRequests." + i, rematchRequests[i]);
            }

            for (int i = 0; i < rounds.Count; ++i)
            {
                for (int b = 0; b < rounds[i].brackets.Count; ++b)
                {
                    TournamentBracket bracket = rounds[i].brackets[b];
                    DatabaseObject bracketObject = new DatabaseObject();
                    for (int p = 0; p < bracket.playerIds.Length; ++p)
                    {
                        string item = bracket.playerIds[p];
                        if (string.IsNullOrEmpty(item))
                            item = "";

                        bracketObject.Set("playerId." + p, item);
                    }

                    // These bracket values are stored without null substitution.
                    bracketObject.Set("winnerId", bracket.winnerId);
                    bracketObject.Set("transmitId", bracket.transmitId);
                    bracketObject.Set("gameId", bracket.gameId);
                    dbObj.Set("round" + i + ".bracket" + b, bracketObject);
                }
            }

            DatabaseObject chatDataDatabaseObject = new DatabaseObject();
            chatData.SaveToDatabaseObject(chatDataDatabaseObject);
            dbObj.Set("chatData", chatDataDatabaseObject);

            // Call overriden sub-logic
            Save(dbObj);
        }

        #endregion

        /// <summary>
        /// The field order written here must match ReadFromBytes exactly. Nested objects are
        /// written with a length prefix so the reader can slice out their bytes.
        /// </summary>
        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(tournamentId);
            byte[] gameModeData = this.gameModeData.WriteToBytes();
            bw.Write(gameModeData.Length);
            bw.Write(gameModeData);
            bw.Write(gameMode);
            // ToBinary keeps the DateTimeKind, so FromBinary on the reading side restores UTC or
            // local times as they were.
            bw.Write(this.creationTime.ToBinary());
            bw.Write(this.completionTime.ToBinary());
            bw.Write((int)tournamentState);
            bw.Write(activeRoundIndex);
            for (int i = 0; i < playerIds.Length; ++i)
            {
                // BinaryWriter.Write(string) throws on null, so free slots and seats are written
                // as "".
                bw.Write(playerIds[i] == null ? "" : playerIds[i]);
                bw.Write(playerNames[i] == null ? "" : playerNames[i]);
                bw.Write(rematchRequests[i]);
            }
            for (int i = 0; i < rounds.Count; ++i)
            {
                for (int b = 0; b < rounds[i].brackets.Count; ++b)
                {
                    TournamentBracket bracket = rounds[i].brackets[b];
                    for (int p = 0; p < bracket.playerIds.Length; ++p)
                    {
                        string item = bracket.playerIds[p] == null ? "" : bracket.playerIds[p];
                        bw.Write(item);
                    }
                    // Unlike winnerId below, transmitId and gameId get no substitution and must be
                    // non-null here, or the write throws.
                    bw.Write(bracket.transmitId);
                    bw.Write(bracket.gameId);
                    bw.Write(bracket.winnerId == null ? "" : bracket.winnerId);
                }
            }

            byte[] chatData = this.chatData.WriteToBytes();
            bw.Write(chatData.Length);
            bw.Write(chatData);
        }

        /// <summary>
        /// Reads fields in the order WriteToBytes wrote them. Construct runs once gameModeData is
        /// back, so the arrays get the sizes the writer used, provided Initialize builds the same
        /// layout. Empty slot and seat strings become null again; winnerId stays "" when empty.
        /// </summary>
        protected override void ReadFromBytes(BinaryReader br)
        {
            tournamentId = br.ReadString();
            int sizeGameModeData = br.ReadInt32();
            // The length prefix bounds this read to the nested game mode bytes;
            // BaseData.CreateFromBytes builds the object from them.
            byte[] gameModeData = br.ReadBytes(sizeGameModeData);
            this.gameModeData = BaseData.CreateFromBytes<GameModeServerData>(gameModeData);
            gameMode = br.ReadInt32();

            creationTime = DateTime.FromBinary(br.ReadInt64());
            completionTime = DateTime.FromBinary(br.ReadInt64());

            Construct();

            tournamentState = (TournamentState)br.ReadInt32();
            activeRoundIndex = br.ReadInt32();
            for (int i = 0; i < playerIds.Length; ++i)
            {
                string playerId = br.ReadString();
                string playerName = br.ReadString();
                playerIds[i] = string.IsNullOrEmpty(playerId) ? null : playerId;
                playerNames[i] = string.IsNullOrEmpty(playerName) ? null : playerName;
                rematchRequests[i] = br.ReadBoolean();
            }
            for (int i = 0; i < rounds.Count; ++i)
            {
                for (int b = 0; b < rounds[i].brackets.Count; ++b)
                {
                    TournamentBracket bracket = rounds[i].brackets[b];
                    for (int p = 0; p < bracket.playerIds.Length; ++p)
                    {
                        string item = br.ReadString();
                        bracket.playerIds[p] = string.IsNullOrEmpty(item) ? null : item;
                    }
                    bracket.transmitId = br.ReadString();
                    bracket.gameId = br.ReadString();
                    bracket.winnerId = br.ReadString();
                }
            }

            // Chat data is the last block, read by its length prefix into the existing chatData
            // object.
            int chatDataSize = br.ReadInt32();
            chatData.ReadFromBytes(br.ReadBytes(chatDataSize));
        }
    }
}
