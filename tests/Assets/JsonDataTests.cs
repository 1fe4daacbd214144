using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	// The game's baked JSON data (001_Assets/Resources), loaded by JsonManager from the NonSync and RemoteSync
	// folder collections.
	[Collection("Unity engine")]
	public class JsonDataTests
	{
		public JsonDataTests()
		{
			JsonManager.Clear();
		}

		[Fact]
		public void LoadsEntriesByIdTypeAndPath()
		{
			// a load handler that reads the data finds it loaded, and the data loads once
			int loads = 0;
			JsonManager.OnLoadCallback onLoad = () => { if (++loads == 1) Assert.NotEmpty(JsonManager.JsonData); };
			JsonManager.OnLoadEvent += onLoad;
			UIStateEntry login = JsonManager.GetEntry<UIStateEntry>(101);
			JsonManager.OnLoadEvent -= onLoad;
			Assert.Equal(1, loads);
			Assert.Equal("ScreenLogin", login.screen.name);
			Assert.Empty(login.backStack);
			Assert.Same(login, ((UIStateEntries)JsonManager.JsonData["NonSync/UIStates"]).entries[0]);

			// global data is found by its type, and its references resolve across folders
			var exitDialog = GlobalDialogData.instance.ExitGameDialog.Get<DialogTwoButtonEntry>();
			Assert.Equal("Do you really want to quit?", exitDialog.Message.Get<LocalizedStringEntry>().GetLocalizedString());
			Assert.Same(JsonManager.GetJsonData(typeof(GlobalLocalizedStringData)), GlobalLocalizedStringData.instance);

			// remote-sync data is read after the non-sync data
			Assert.Equal(1, JsonManager.GetEntry<RemoteVersionEntry>(902).jsonVersion);

			// every entry is also catalogued under its base types, and only there
			Assert.Same(login, JsonManager.GetEntry<ManagedEntry>(101));
			Assert.Null(JsonManager.GetEntry<RemoteVersionEntry>(101));
		}

		[Fact]
		public void BadAndDuplicateIdsGetNewIds()
		{
			JsonManager.Load();
			var existing = JsonManager.GetEntry<UIStateEntry>(101);

			var wrapper = ScriptableObject.CreateInstance<UIStateEntriesWrapper>();
			wrapper.path = "Test/UIStates";
			wrapper.data = new UIStateEntries();
			wrapper.data.entries = new[] { new UIStateEntry { id = 0 }, new UIStateEntry { id = 101 }, new UIStateEntry { id = 7 } };
			JsonManager.PutJsonAssetInDictionary(wrapper);

			var entries = wrapper.data.entries;
			Assert.True(entries[0].id >= 1 && entries[0].id != 101);
			Assert.True(entries[1].id >= 1 && entries[1].id != 101 && entries[1].id != entries[0].id);
			Assert.Equal(7, entries[2].id);
			Assert.Same(existing, JsonManager.GetEntry<UIStateEntry>(101));
			Assert.Same(entries[1], JsonManager.GetEntry<UIStateEntry>(entries[1].id));
			Assert.Same(wrapper.data, JsonManager.JsonData["Test/UIStates"]);
		}

		[Fact]
		public void LocalizedStringWithFormatArguments()
		{
			var text = new GameObject("text").AddComponent<QUALARAText>();
			text.SetText(GlobalLocalizedStringData.instance.Goal_Amount_Earned, 3, 10);
			Assert.Equal("3 of 10", text.text);

			// a language without its own text falls back to English
			var entry = GlobalLocalizedStringData.instance.Goal_Amount_Earned.Get<LocalizedStringEntry>();
			string language = LocalizedStringEntry.currentLanguage;
			var strings = entry.strings;
			try
			{
				entry.strings = new[] { strings[0], new LocalizedStringEntry.LocalizedText { language = "de", text = "{0} von {1}" } };
				LocalizedStringEntry.currentLanguage = "de";
				text.SetText(GlobalLocalizedStringData.instance.Goal_Amount_Earned, 3, 10);
				Assert.Equal("3 von 10", text.text);
				LocalizedStringEntry.currentLanguage = "fr";
				text.SetText(GlobalLocalizedStringData.instance.Goal_Amount_Earned, 3, 10);
				Assert.Equal("3 of 10", text.text);
			}
			finally
			{
				LocalizedStringEntry.currentLanguage = language;
				entry.strings = strings;
				Object.Destroy(text.gameObject);
			}
		}
	}
}
