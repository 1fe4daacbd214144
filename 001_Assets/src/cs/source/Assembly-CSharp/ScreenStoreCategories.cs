using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
using A2Module;

// This screen represents the Store Categories
[AddComponentMenu("")]
public class ScreenStoreCategories : PoolScreen
{
    public QUALARAButton          currency;        // click to go to the currency screen
    public QUALARAButton          buffs;           // click to go to the buffs screen
    public QUALARAButton          gear;            // click to go to the gear screen
    public QUALARAButton          tricks;          // click to go to the tricks screen
    public QUALARAButton          clothes;         // click to go to the clothes screen

    // See if theres new items
    public GameObject redDotBuff;
    public GameObject redDotCurrency;
    public GameObject redDotClothes;
    public GameObject redDotGear;
    public GameObject redDotTricks;
    public QUALARAText redDotTextBuff;
    public QUALARAText redDotTextCurrency;
    public QUALARAText redDotTextClothes;
    public QUALARAText redDotTextGear;
    public QUALARAText redDotTextTricks;

    // For popout list
    // Store Popout - listBase
    public QUALARAList listItems;
    // Store Popout - items to put into the list
    public AssetManagerRef listItemPrefabRef;

    // variables for counting how many new items appear
    private int newBuffsCount        = 0;
    private int newCurrencyCount     = 0;
    private int newClothesCount      = 0;
    private int newGearCount         = 0;
    private int newTricksCount       = 0;

    // Non-Serialized variables
    internal static List<DatabaseObject> storeItems = new List<DatabaseObject>();

    // constructor sets the screen depth
    public ScreenStoreCategories()
    {
        depth = new Depth( Depth.DepthEnum.ScreenDepth );
    }

    public static bool BuffsViewed
    {
        get
        {
            return PlayerPrefs.GetInt( "BuffsViewed", 1 ) != 0;
        }

        set
        {
            PlayerPrefs.SetInt( "BuffsViewed", value ? 1 : 0 );
        }
    }

    public static bool CurrencyViewed
    {
        get
        {
            return PlayerPrefs.GetInt( "CurrencyViewed", 1 ) != 0;
        }

        set
        {
            PlayerPrefs.SetInt( "CurrencyViewed", value ? 1 : 0 );
        }
    }

    public static bool ClothesViewed
    {
        get
        {
            return PlayerPrefs.GetInt( "ClothesViewed", 1 ) != 0;
        }

        set
        {
            PlayerPrefs.SetInt( "ClothesViewed", value ? 1 : 0 );
        }
    }

    public static bool GearViewed
    {
        get
        {
            return PlayerPrefs.GetInt( "GearViewed", 1 ) != 0;
        }

        set
        {
            PlayerPrefs.SetInt( "GearViewed", value ? 1 : 0 );
        }
    }

    public static bool TricksViewed
    {
        get
        {
            return PlayerPrefs.GetInt( "TricksViewed", 1 ) != 0;
        }

        set
        {
            PlayerPrefs.SetInt( "TricksViewed", value ? 1 : 0 );
        }
    }

    //start a screen
    public override void OnScreenSpawn()
    {
        // For NewlyUnlocked item red dot events
        CheckForNewlyUnlockedItems();

        // listen for the click of the button
        currency.clickCallback  += Currency;
        buffs.clickCallback     += Buffs;
        gear.clickCallback      += Gear;
        tricks.clickCallback    += Tricks;
        clothes.clickCallback   += Clothes;
    }

    // unsubscribe
    public override void OnDespawn()
    {
        currency.clickCallback -= Currency;
        buffs.clickCallback    -= Buffs;
        gear.clickCallback     -= Gear;
        tricks.clickCallback   -= Tricks;
        clothes.clickCallback  -= Clothes;
    }

    // Handling for RedDot Events(New items sticky past the game performing a refresh)
    public void CheckForNewlyUnlockedItems()
    {
        redDotBuff.SetActive(false);
        redDotCurrency.SetActive(false);
        redDotClothes.SetActive( false );
        redDotGear.SetActive( false );
        redDotTricks.SetActive( false );

        // reset the viewed flags after a new level
        if( Game.newLevelAchieved )
        {
            BuffsViewed = false;
            CurrencyViewed = false;

            // New Items
            ClothesViewed = false;
            GearViewed = false;
            TricksViewed = false;
            Game.newLevelAchieved = false;
        }

        // check inventory, filter which store items correspond to screen category reddots
        if( EquipmentManager.ItemsLoadedFromServer  ) // if we loaded the items from the server
        {
            // reset the counters
            newBuffsCount = 0;
            newCurrencyCount = 0;
            newClothesCount = 0;
            newGearCount = 0;
            newTricksCount = 0;

            // base new item(Buff) count off current level of player
            foreach( var keyValuePair in EquipmentManager.StoreEntries )
            {
                var ie = keyValuePair.Value;
                if (ie.levelUnlock == BaseGame.MyLevel)
                {
                    // depending on store, show reddots with newly unlocked items
                    if( IsBuffStoreItem( ie.skinSlot ) && !BuffsViewed)
                    {
                        newBuffsCount++;
                        redDotBuff.SetActive( true );
                        redDotTextBuff.SetUnlocalizedText(newBuffsCount.ToString());
                    }
                    else if( IsCurrencyStoreItem( ie.skinSlot ) && !CurrencyViewed )
                    {
                        newCurrencyCount++;
                        redDotCurrency.SetActive( true );
                        redDotTextCurrency.SetUnlocalizedText(newCurrencyCount.ToString());
                    }
                    else if( IsClothesStoreItem( ie.skinSlot ) && !ClothesViewed )
                    {
                        newClothesCount++;
                        redDotClothes.SetActive( true );
                        redDotTextClothes.SetUnlocalizedText(newClothesCount.ToString());
                    }
                    else if( IsGearStoreItem( ie.skinSlot ) && !GearViewed )
                    {
                        newGearCount++;
                        redDotGear.SetActive( true );
                        redDotTextGear.SetUnlocalizedText(newGearCount.ToString());
                    }
                    else if( IsTricksStoreItem( ie.skinSlot ) && !TricksViewed )
                    {
                        newTricksCount++;
                        redDotTricks.SetActive( true );
                        redDotTextTricks.SetUnlocalizedText(newTricksCount.ToString());
                    }
                }
            }
        }
    }

    //check if something is in the buff store
    public bool IsBuffStoreItem( SharedGameData.SkinSlot slot )
    {
        return slot == SharedGameData.SkinSlot.Buff;
    }

    //check if something is in the currency store
    public bool IsCurrencyStoreItem( SharedGameData.SkinSlot slot )
    {
        return slot == SharedGameData.SkinSlot.Resource || slot == SharedGameData.SkinSlot.StoreButton;
    }

    //check if something is in the clothes store
    public bool IsClothesStoreItem( SharedGameData.SkinSlot slot )
    {
        return slot == SharedGameData.SkinSlot.Ski || slot == SharedGameData.SkinSlot.Face || slot == SharedGameData.SkinSlot.Goggles ||
               slot == SharedGameData.SkinSlot.Hat || slot == SharedGameData.SkinSlot.Outfit;
    }

    //check if something is in the gear store
    public bool IsGearStoreItem( SharedGameData.SkinSlot slot )
    {
        return BaseGame.MySecureProfileData.isSkier ?
               slot == SharedGameData.SkinSlot.Skis || slot == SharedGameData.SkinSlot.LeftPole || slot == SharedGameData.SkinSlot.Swag :
               slot == SharedGameData.SkinSlot.Boards || slot == SharedGameData.SkinSlot.Helmet || slot == SharedGameData.SkinSlot.Triangular;
    }

    //check if something is in the tricks store
    public bool IsTricksStoreItem( SharedGameData.SkinSlot slot )
    {
        return slot == (BaseGame.MySecureProfileData.isSkier ? SharedGameData.SkinSlot.SkierTrick : SharedGameData.SkinSlot.BasicTrick);
    }

    // Button responses
    public void Currency()
    {
        ScreenStack.ChangeScreen<ScreenRealCurrencyStore>( dontCache:true );
        ScreenPersistent.instance.qualaraPersistentPanel.SetActive( true ); // reset for multiple camera loops 
    }

    public void Buffs()
    {
        ScreenStack.ChangeScreen<ScreenStoreBuffs>( dontCache:true );
        ScreenPersistent.instance.qualaraPersistentPanel.SetActive( true ); // reset for multiple camera loops 
    }

    public void Gear()
    {
        ScreenStack.ChangeScreen<ScreenStoreGear>( dontCache:true );
        ScreenPersistent.instance.qualaraPersistentPanel.SetActive( true ); // reset for multiple camera loops 
    }

    public void Tricks()
    {
        ScreenStack.ChangeScreen<ScreenStoreTricks>( dontCache:true );
        ScreenPersistent.instance.qualaraPersistentPanel.SetActive( true ); // reset for multiple camera loops 
    }

    public void Clothes()
    {
        ScreenStack.ChangeScreen<ScreenStoreClothes>( dontCache:false ); // cache this one, or else color will not be consistent
        ScreenPersistent.instance.qualaraPersistentPanel.SetActive( true ); // reset for multiple camera loops 
    }
}
