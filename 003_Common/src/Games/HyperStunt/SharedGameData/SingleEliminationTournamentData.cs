using System;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>
    /// A knock-out tournament: the last round is one bracket, each round before it has playersPerBracket times as
    /// many brackets, and the winners of playersPerBracket neighbouring brackets meet in one bracket of the next round.
    /// </summary>
    [Serializable]
    public class SingleEliminationTournamentData : BaseTournamentData
    {
        public override void Initialize()
        {
            int bracketCount = 1;
            for (int i = 1; i < numberOfRounds; ++i)
            {
                bracketCount *= playersPerBracket;
            }

            for (int i = 0; i < numberOfRounds; ++i)
            {
                TournamentRound round = new TournamentRound();
                for (int b = 0; b < bracketCount; ++b)
                {
                    round.brackets.Add(new TournamentBracket(i + "_" + b, playersPerBracket));
                    if (i > 0)
                    {
                        for (int p = 0; p < playersPerBracket; ++p)
                        {
                            rounds[i - 1].brackets[b * playersPerBracket + p].winnerBracket = round.brackets[b];
                        }
                    }
                }
                rounds.Add(round);
                bracketCount /= playersPerBracket;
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
