/*
 * Holds the game's shared UI text as one serializable data object. Each public field is a
 * reference to a localized string entry, and the string in its GlobalLocalizedString attribute is
 * the English wording for that slot. The instance property fetches the single shared object from
 * JsonManager on first use and caches it in a static field, so every later reader gets the same
 * object. Many texts contain composite-format placeholders such as {0} and {1}, which need that
 * many values filled in before display. These slots are added to those inherited from
 * GlobalCommonLocalizedStringData.
 */
using UnityEngine;

[System.Serializable]
[JsonDataWrapper]
public class GlobalLocalizedStringData : GlobalCommonLocalizedStringData
{

  /// <summary>
  /// Cache for the loaded object; it stays null until a lookup through instance succeeds.
  /// </summary>
  private static GlobalLocalizedStringData _instance = null;
  /// <summary>
  /// Lazy accessor: it reads the cache and asks JsonManager only while the cache is null.
  /// </summary>
  public static GlobalLocalizedStringData instance {
    get {
      // If JsonManager yields null or an object of another type, the as cast leaves the cache
      // null, so the next access tries the lookup again instead of keeping the failed result.
      if( _instance == null){
        // The type itself is the lookup key passed to JsonManager; the as cast turns a mismatch
        // into null instead of throwing.
        _instance = JsonManager.GetJsonData(typeof(GlobalLocalizedStringData)) as GlobalLocalizedStringData;
      }
      // May return null when the lookup above failed, so callers reading fields straight off
      // instance depend on the data being present.
      return(_instance);
    }
  } 
  
  
  
  
  //// GlobalLocalizedStringData

  
  
  // Toast
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0} Complete!")]public ManagedEntryRef Notification_Complete;
  
  // Tutorial
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Good Job!")]public ManagedEntryRef Tutorial_Feedback1;
  /// <summary>
  /// Feedback 1 to 4 are separate fields, not an array, so there is no index to pick them by, and a
  /// fifth text would need a new field.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Great!")]public ManagedEntryRef Tutorial_Feedback2;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Awesome")]public ManagedEntryRef Tutorial_Feedback3;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Try Again")]public ManagedEntryRef Tutorial_Feedback4;  

  /// <summary>
  /// The number 6 is only part of the wording; nothing here checks a password, so the text has to
  /// be kept in step by hand with whatever check uses it.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Your password must contain at least 6 characters.")]public ManagedEntryRef Login_PasswordError;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Registering. . .")]public ManagedEntryRef Login_Status_Registering;
  
  /// <summary>
  /// Attribute order has no meaning in C#, so this field, with its two attributes on separate lines
  /// in reverse order, is declared the same way as the one-line fields around it.
  /// </summary>
  [GlobalLocalizedString("Finding match. . .")]
  [RequireType(typeof(LocalizedStringEntry))]
  public ManagedEntryRef MainMenu_FindingMatch;
  
  /// <summary>
  /// My Turn, Their Turn and Pending each take one value in {0}; with a value of 3, this one reads
  /// "My Turn 3".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("My Turn {0}")]public ManagedEntryRef MainMenu_MyTurn;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Their Turn {0}")]public ManagedEntryRef MainMenu_TheirTurn;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Pending {0}")]public ManagedEntryRef MainMenu_Pending;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Connecting to game. . .")]public ManagedEntryRef MainMenu_Connecting;
  /// <summary>
  /// Unlike its neighbours, this slot holds a web address rather than display wording, so
  /// translating it changes where the link points.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("http://www.game-site.example/en/")]public ManagedEntryRef MainMenu_UrlLink;
  
  /// <summary>
  /// {0} takes one value: an opponent name P2 gives "YOU vs. P2".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("YOU vs. {0}")]public ManagedEntryRef GameList_YouVs;
  /// <summary>
  /// Same wording as Gameplay_WaitingForPlayers, but a separate field and therefore a separate
  /// entry, so changing one leaves the other as it is.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Waiting for Players")]public ManagedEntryRef GameList_WaitingForPlayers;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Exit Game")]public ManagedEntryRef Gameplay_ExitGame;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Getting Game State. . .")]public ManagedEntryRef Gameplay_GettingGameState;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Play Game")]public ManagedEntryRef Gameplay_PlayGame;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Waiting for Players")]public ManagedEntryRef Gameplay_WaitingForPlayers;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Draw! Restarting match...")]public ManagedEntryRef Gameplay_Draw;
  /// <summary>
  /// {0} takes one value, placed before the fixed text: a name P1 gives "P1 Won the Tournament!".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0} Won the Tournament!")]public ManagedEntryRef Gameplay_TournamentWon;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("You won!")]public ManagedEntryRef Gameplay_YouWon;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("You lost!")]public ManagedEntryRef Gameplay_YouLost;
  /// <summary>
  /// Two placeholders take two values in order, so "A" and "B" give "A vs. B"; passing only one
  /// value leaves {1} unfilled.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0} vs. {1}")]public ManagedEntryRef Gameplay_vs;
  /// <summary>
  /// X and O are board marks, but they are kept as localized entries too, so a locale may replace
  /// them.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("X")]public ManagedEntryRef Gameplay_X;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("O")]public ManagedEntryRef Gameplay_O;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("YOU:")]public ManagedEntryRef Gameplay_Chat_YOU;
  /// <summary>
  /// Seven timing ratings run from Perfect Timing to Too Late, followed by Bad Input. The fields
  /// carry no rank value, so their order exists only in their position here.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Perfect Timing")]public ManagedEntryRef Gameplay_Perfect_Timing;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Great Timing")]public ManagedEntryRef Gameplay_Great_Timing;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Little Early")]public ManagedEntryRef Gameplay_Little_Early;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Little Late")]public ManagedEntryRef Gameplay_Little_Late;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Early")]public ManagedEntryRef Gameplay_Early;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Late")]public ManagedEntryRef Gameplay_Late;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Too Late")]public ManagedEntryRef Gameplay_Too_Late;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Bad Input")]public ManagedEntryRef Gameplay_Bad_Input;

  /// <summary>
  /// Two values fill {0} and {1} in order: 3 and 10 give "3 of 10".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0} of {1}")]public ManagedEntryRef Goal_Amount_Earned;
  
  /// <summary>
  /// {0} is the count: 5 gives "Take 5 Jumps"; the plural is fixed in the wording, so 1 gives "Take
  /// 1 Jumps".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Take {0} Jumps")]public ManagedEntryRef Goal_Take_Jumps;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Collect {0} Black Diamonds")]public ManagedEntryRef Goal_Black_Diamond;
  
  //Store Ui
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Purchasing Item...")]public ManagedEntryRef Store_Purchasing;
  /// <summary>
  /// Listing_Items and Insufficient_Funds drop the Store_ prefix used by the field above, even
  /// though they sit under the same store heading, so a search by prefix misses them.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Listing Items...")]public ManagedEntryRef Listing_Items;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Insufficient Funds!")]public ManagedEntryRef Insufficient_Funds;
  /// <summary>
  /// The percent sign sits outside the braces, so it stays literal text: 15 gives "15% Speed Boost
  /// on Landing". The field name also starts in lower case, unlike its neighbours.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0}% Speed Boost on Landing")]public ManagedEntryRef trickSpeedBoost;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Loading Profile...")]public ManagedEntryRef Profile_Loading;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Loading Mountain...")]public ManagedEntryRef Mountain_Loading;
  
  /// <summary>
  /// Only a number and a literal percent sign: 40 gives "40%".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0}%")]public ManagedEntryRef Store_Percent;
  
  
  /// <summary>
  /// Unlike the fields above, the two league arrays have no GlobalLocalizedString attribute, so no
  /// English wording is given for them here, and this class fixes no length for them.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))]
  public ManagedEntryRef[] League_Names;
  /// <summary>
  /// Nothing here ties the length or order of League_ShortNames to League_Names, so a league's
  /// short name lines up with its full name only if both arrays are kept in the same order.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))]
  public ManagedEntryRef[] League_ShortNames;
  
  /// <summary>
  /// TrickHud_Late and TrickHud_Early repeat the wording of Gameplay_Late and Gameplay_Early but
  /// are separate fields, so each can be translated on its own.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("PERFECT!")]						public ManagedEntryRef TrickHud_Perfect;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Good")]									public ManagedEntryRef TrickHud_Good;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Late")]									public ManagedEntryRef TrickHud_Late;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Early")]								public ManagedEntryRef TrickHud_Early;
  
  /// <summary>
  /// The results texts are not in rank order: the first-place text comes first, the run ratings
  /// follow, and the second- and third-place texts come after those.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("1st Place!")]						public ManagedEntryRef resultsScreen_practicePlaceGold;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Epic Run!")]						    public ManagedEntryRef resultsScreen_EpicRun;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Great Run!")]							public ManagedEntryRef resultsScreen_GreatRun;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Good Run!")]							public ManagedEntryRef resultsScreen_GoodRun;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Not Terrible")]							public ManagedEntryRef resultsScreen_NotTerribleRun;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Meh")]									public ManagedEntryRef resultsScreen_MehRun;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("2nd Place!")]						public ManagedEntryRef resultsScreen_practicePlaceSilver;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("3rd Place!")]						public ManagedEntryRef resultsScreen_practicePlaceBronze;
  /// <summary>
  /// The new and previous high score labels are fixed texts with no placeholder, so any score value
  /// shown next to them has to come from elsewhere.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("New High Score!")]					public ManagedEntryRef resultsScreen_NewHighScore;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Previous High Score")]				public ManagedEntryRef resultsScreen_PreviousHighScore;

  /// <summary>
  /// {0} is the reward amount: 500 gives "500 Cash"; the diamond reward below works the same way,
  /// with "Ice" as its unit word.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0} Cash")]							public ManagedEntryRef Help_RaceTheProsCashReward;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("{0} Ice")]							public ManagedEntryRef Help_CollectiblesDiamondReward;
  
  /// <summary>
  /// First and last names are kept as two separate groups of eight fields, and nothing in this
  /// class pairs a first name with a last name.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Sage")]								public ManagedEntryRef ProFirstName_Sage;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Spencer")]							public ManagedEntryRef ProFirstName_Spencer;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Eero")]								public ManagedEntryRef ProFirstName_Eero;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Anne-Flore")]						public ManagedEntryRef ProFirstName_AnneFlore;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Sammy")]							    public ManagedEntryRef ProFirstName_Sammy;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Kai")]								public ManagedEntryRef ProFirstName_Kai;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Willie")]							    public ManagedEntryRef ProFirstName_Willie;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Victor")]								public ManagedEntryRef ProFirstName_Victor;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Kotsenburg")]						public ManagedEntryRef ProLastName_Kotsenburg;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("O'Brien")]							public ManagedEntryRef ProLastName_OBrien;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Niemela")]							public ManagedEntryRef ProLastName_Niemela;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Marxer")]							    public ManagedEntryRef ProLastName_Marxer;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Carlson")]							public ManagedEntryRef ProLastName_Carlson;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Mahler")]							    public ManagedEntryRef ProLastName_Mahler;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Borm")]								public ManagedEntryRef ProLastName_Borm;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Berard")]                  public ManagedEntryRef ProLastName_Berard;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Use Skier")]										public ManagedEntryRef Use_Skier;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Use Boarder")]										public ManagedEntryRef Use_Boarder;  

  /// <summary>
  /// Both values go in the order written, and the # before each brace is literal text: 4 and 120
  /// give "You were #4 in your bracket and #120 overall!".
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("You were #{0} in your bracket and #{1} overall!")]										public ManagedEntryRef Mail_OverallRanking;
  /// <summary>
  /// The good and bad bracket texts each take the same single rank value; which one is shown is not
  /// chosen in this class.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Congrats! You were #{0} in your bracket!")]										public ManagedEntryRef Mail_BracketRankingGood;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("You were #{0} in your bracket.")]										public ManagedEntryRef Mail_BracketRankingBad;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Loading bracket...")]																		public ManagedEntryRef Mail_LoadingBracket;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Creating share code...")]																	public ManagedEntryRef Sync_CreatingShareCode;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Looking up new account data...")]												public ManagedEntryRef Sync_RedeemingShareCode;
  
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Linking Facebook Account...")]										public ManagedEntryRef Facebook_LinkingProgress;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Looking Up Facebook Account...")]										public ManagedEntryRef Facebook_LookUpAccount;
  
  /// <summary>
  /// Leaderboard tab titles are written in capitals in the wording itself, while Default Board is
  /// not, so any capitalisation rule has to live in the translations.
  /// </summary>
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("YOUR BRACKET")]																			public ManagedEntryRef Leaderboard_Bracket;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("GLOBAL")]																			        public ManagedEntryRef Leaderboard_Global;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("YOUR FRIENDS")]																			public ManagedEntryRef Leaderboard_Friends;
  [RequireType(typeof(LocalizedStringEntry))][GlobalLocalizedString("Default Board")]																			public ManagedEntryRef Leaderboard_DefaultBoard;
  
}
