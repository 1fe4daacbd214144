/*
 * Pooled leaderboard row for one competitor's best time. Spawn fills the picture, flag, texts,
 * board name, buff icons and league trophy from bestTime. It also subscribes to profile image
 * loads so the picture updates when an image arrives, and despawn removes both subscriptions. On
 * the player's own row, PoolUpdate plays a flash and a brief scale pop when the static flashMe is
 * set.
 */
using System;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementLeaderboard : PoolJson
{
	/// <summary>
	/// This is a one-shot request: the first player row to see it clears it, so one flash plays per
	/// request.
	/// </summary>
	static public bool flashMe = false;
	
	private PoolRef flash;
	private bool popped;
	/// <summary>
	/// Holds Time.time at the start of the pop. The scale is restored once more than 0.1 seconds
	/// have passed.
	/// </summary>
	private float popTime;

	
	public QUALARAButton button;
	public QUALARAImage picture;
	public QUALARAImage flag;
	public QUALARAText playerName;
	public QUALARAText ranking;
	public QUALARAText raceTime;
	public QUALARAText trophies;
	public QUALARAText level;
	public QUALARAText boardName;
	public QUALARAImage[] buffs;
	public QUALARAImage[] buffsLocked;
	public GameObject[] buffSlots;

	public GameObject bronzeTrophy;
	public GameObject silverTrophy;
	public GameObject goldTrophy;
	
	public QUALARAText trophyShortText;

	[JsonDataField][HideInInspector] public SharedGameData.CompetitorBestTime bestTime;
	[JsonDataField][HideInInspector] public string bracketRanking = string.Empty;
	[JsonDataField][HideInInspector] public bool isPlayer;
	
	/// <summary>
	/// Captured at the end of spawn so PoolUpdate can restore it after the pop.
	/// </summary>
	private Vector3 originalScale = Vector3.one;
	
	public override void OnJsonSpawn()
	{
		button.SetOn( isPlayer );
		
		FacebookProfileManager.ImageLoadSuccess += RefreshImage;
		// Called once with no profile so the picture is set immediately, not only after a later
		// image load.
		RefreshImage( null );

		if( flag != null )
		{
			CountryEntry countryEntry = LocaleManager.GetCountryEntry( bestTime.countryId );
			if( countryEntry != null )
			{
				QUALARATextureAsset flagTexture = countryEntry.CountryFlag.Get<QUALARATextureAsset>();
				flag.SetImageTexture( flagTexture );
			}
		}

		playerName.SetUnlocalizedText( bestTime.displayName );
		ranking.SetUnlocalizedText( bracketRanking );
		raceTime.SetUnlocalizedText( UIUtils.runTimeString( bestTime.raceTime ) );
		trophies.SetUnlocalizedText(((int)Math.Round(bestTime.elo)).ToString());
		level.SetUnlocalizedText(bestTime.level.ToString());
		
		ManagedEntryRef loadboardName = null;
		// A board id of 0, or an id with no ItemEntry, falls back to the default board name.
		if( bestTime.board != 0 )
		{
			ItemEntry boardEntry = JsonManager.GetEntry<ItemEntry>( bestTime.board );
			if( boardEntry != null )
			{
				loadboardName = boardEntry.itemName;
			}
		}

		if( loadboardName != null )
		{
			boardName.SetText( loadboardName );
		}
		else
		{
			boardName.SetText( GlobalLocalizedStringData.instance.Leaderboard_DefaultBoard );
		}
		
		// Slots up to the shorter of buffs and activeBuffs show an icon when the id is non-zero
		// and its entry yields a texture, and hide the locked overlay. Slots past that hide the
		// icon and show the locked overlay. Example: with 3 slots and activeBuffs [5, 0], slot 0
		// shows item 5's icon, slot 1 hides its icon, and slot 2 shows locked.
		if (bestTime.activeBuffs != null)
		{
			int i = 0;
			for (; i < buffs.Length && i < bestTime.activeBuffs.Count; ++i)
			{
				QUALARATextureAsset buffTexture = null;

				if( bestTime.activeBuffs[i] != 0 )
				{
					ItemEntry itemEntry = JsonManager.GetEntry< ItemEntry >( bestTime.activeBuffs[i] );
					if( itemEntry != null )
					{
						buffTexture = AssetManager.GetAsset< QUALARATextureAsset >( itemEntry.icon );
					}
				}

				if( buffTexture != null )
				{
					buffs[i].gameObject.SetActive(true);
					buffs[i].SetImageTexture(buffTexture);
					if (i < buffsLocked.Length) { buffsLocked[i].gameObject.SetActive(false); }
				}
				else
				{
					buffs[i].gameObject.SetActive(false);
				}
			}
			for (; i < buffs.Length; ++i)
			{
				buffs[i].gameObject.SetActive(false);
				if (i < buffsLocked.Length) { buffsLocked[i].gameObject.SetActive(true); }
			}
		}

		if( BaseGame.instance != null && BaseGame.GameSettings != null )
		{
			// The league comes from the raw Elo and the default boundaries. Its major component
			// selects which trophy object is active, and all three are off if none match.
			int league = SharedGameData.BaseCalculator.GetLeague( bestTime.elo, BaseGame.GameSettings.defaultLeagueBoundaries );
			
			LeagueMajorComponent major = Game.GetLeagueMajorComponent( league );
			if( bronzeTrophy != null ) { bronzeTrophy.SetActive( major == LeagueMajorComponent.Bronze ); }
			if( silverTrophy != null ) { silverTrophy.SetActive( major == LeagueMajorComponent.Silver ); }
			if( goldTrophy != null ) { goldTrophy.SetActive( major == LeagueMajorComponent.Gold ); }

			ManagedEntryRef leagueText = Game.GetLeagueString( league, GlobalLocalizedStringData.instance.League_ShortNames );

			
			if( leagueText != null )
			{
				if( trophyShortText != null )
				{
					trophyShortText.SetText( leagueText );
				}
			}
			else
			{
				if( trophyShortText != null )
				{
					trophyShortText.SetUnlocalizedText( string.Empty );
				}
			}
		}


		
		button.clickCallback += Click;
		
		originalScale = transform.localScale;
	}
	
	public override void OnDespawn()
	{
		FacebookProfileManager.ImageLoadSuccess -= RefreshImage;
		button.clickCallback -= Click;
	}

	void RefreshImage( FacebookProfile profile )
	{
		ScreenPersistent.RefreshProfilePicture( picture, profile, bestTime.facebookId, bestTime.displayName, bestTime.faceItem );
	}
	
	public override void PoolUpdate()
	{
		if( isPlayer && flashMe )
		{
			flashMe = false;
			
			flash = PoolObject.Spawn( "FX_Flash", Vector3.zero, default( Quaternion ) );
			// Scales up by 5%, while originalScale keeps the unscaled value for the restore.
			transform.localScale *= 1.05f;
			popped = true;
			popTime = Time.time;
		}
		
		if( popped && (Time.time - popTime) > 0.1f )
		{
			transform.localScale = originalScale;
			popped = false;
		}

		// Keeps the flash effect 0.1 units in front of the row along z as the row moves.
		if( isPlayer && flash.transform != null )
		{
			flash.transform.position = transform.position + new Vector3( 0.0f, 0.0f, -0.1f );
		}
		
	}
	
	void Click()
	{
	}
}
