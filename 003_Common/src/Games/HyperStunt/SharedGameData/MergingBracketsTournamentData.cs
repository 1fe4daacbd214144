using System;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>
    /// A tournament whose first round has the game mode's number of brackets; in each later round the winners
    /// of all the brackets of the round before merge into one bracket.
    /// </summary>
    [Serializable]
    public class MergingBracketsTournamentData : BaseTournamentData
    {
        public override void Initialize()
        {
            int bracketCount = gameModeData.mergingBrackets_numberOfBrackets;
            int bracketSize = playersPerBracket;
            for (int i = 0; i < numberOfRounds; ++i)
            {
                TournamentRound round = new TournamentRound();
                for (int b = 0; b < bracketCount; ++b)
                {
                    round.brackets.Add(new TournamentBracket(i + "_" + b, bracketSize));
                }
                if (i > 0)
                {
                    foreach (TournamentBracket bracket in rounds[i - 1].brackets)
                    {
                        bracket.winnerBracket = round.brackets[0];
                    }
                }
                rounds.Add(round);
                bracketSize = bracketCount;
                bracketCount = 1;
            }
        }

        public override void Save(DatabaseObject dbObj)
        {
        }

        public override void Load(DatabaseObject dbObj)
        {
        }
    }
}
