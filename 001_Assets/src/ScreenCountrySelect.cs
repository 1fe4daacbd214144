/*
 * Fills a list with every country entry named in a JSON list wrapper, sorted by localized name.
 * The country guessed from the locale is kept as the current country. Each frame the list scrolls
 * toward that country, and when the scroll ends the country is handed to ElementCountrySelect for
 * flashing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenCountrySelect : PoolScreen {
    public QUALARAList listItems;
    [RequireType(typeof(JsonListInitializerDataWrapper))]
    public RemoteSyncFolderRef listDataPath;
    public AssetManagerRef listItemPrefabRef;

    internal static int country_id;
    private bool doneScrolling;
    private CountryEntry currentCountry;


    [RequireType (typeof (PoolSoundEntry))]
	public ManagedEntryRef leaderboardScroll;
    [RequireType (typeof (PoolSoundEntry))]
    public ManagedEntryRef leaderboardScrollDone;

	private float scrollTimer;
	private float scrollToTarget;
	
    public ScreenCountrySelect() {
        depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public override void OnScreenSpawn() {
        listItems.Clear();
		
		// The wrapper is read by reflection through its public field "entries", cast to
		// ManagedEntryRef[]. If that field is absent, GetField returns null and GetValue throws.
		object jsonListWrapper = JsonManager.JsonData[listDataPath];
		
		Type jsonListType = jsonListWrapper.GetType();
		FieldInfo jsonListEntriesField = jsonListType.GetField("entries");
		ManagedEntryRef[] entries = (ManagedEntryRef[])jsonListEntriesField.GetValue(jsonListWrapper);

        SharedGameData.Country guessedCountry = LocaleManager.GuessCurrentCountry();
        GeneratedPlugin.DebugLog("Guessing country is " + guessedCountry.ToString());

        List<CountryEntry> countryEntryList = new List<CountryEntry>();
        for (int i = 0; i < entries.Length; i++) {
            countryEntryList.Add(JsonManager.GetEntry<CountryEntry>(entries[i].id));
        }
        // Case-insensitive comparison in the current culture, so the order follows the displayed
        // language.
        countryEntryList.Sort((a, b) => {return string.Compare(a.CountryName.Get<LocalizedStringEntry>().GetLocalizedString(),
                                                               b.CountryName.Get<LocalizedStringEntry>().GetLocalizedString(),
                                                               true, LocaleManager.CurrentCulture);});
        
        int pos = 0;
        // If no entry matches the guess, the index stays 0 and currentCountry stays null.
        float currentCountryIndex = 0;
        foreach (var countryEntry in countryEntryList) {
            PoolRef ppoolRef = countryEntry.SpawnOrStubPrefab(listItemPrefabRef);
            listItems.AddListElement(ppoolRef);
            if (countryEntry.CountryId == guessedCountry) {
                currentCountryIndex = pos;
                currentCountry = countryEntry;
            }
            pos++;
        }

            // The index is a float, so the division is fractional; index 10 gives 1 - 10/87 ≈
            // 0.885.
            scrollToTarget = 1 - currentCountryIndex/87;

        scrollTimer = 0f;

		doneScrolling = false;
	}

    public override void OnDespawn() {
    }
	
    public override void PoolUpdate() {
		ScrollCountries ();
    }

    /// <summary>
    /// scrollTimer grows by frame time, and the list follows it until it passes the target. On the
    /// first frame past the target the list snaps to the target, the done sound plays, and
    /// currentCountry (possibly null) is set as the country to flash.
    /// </summary>
    public void ScrollCountries () {
		scrollTimer += UnityEngine.Time.deltaTime;
            if (scrollTimer <= scrollToTarget) {
                listItems.ScrollTo(scrollTimer);
                PoolSound.Spawn(leaderboardScroll.Get<PoolSoundEntry>(), SoundGroupType.SFX);
            }
            else {
                if (!doneScrolling) {
                    listItems.ScrollTo(scrollToTarget);
                    doneScrolling = true;
                    PoolSound.Spawn(leaderboardScrollDone.Get<PoolSoundEntry>(), SoundGroupType.SFX);
                    ElementCountrySelect.flashCountry = currentCountry;
                }
            }
	}
}
