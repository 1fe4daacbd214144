using System;
using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	// The game's baked JSON data, loaded through JsonManager from the NonSync and RemoteSync folder collections.
	[Collection("JsonManager")]
	public class JsonDataTests
	{
		public JsonDataTests()
		{
			JsonManager.Clear();
		}

		[Fact]
		public void LoadsEntriesByIdAndByType()
		{
			UIStateEntry login = GlobalOptions.instance.loginUIState.Get<UIStateEntry>();
			Assert.Equal("ScreenLogin", login.screen.name);
			Assert.Empty(login.backStack);

			// global data is found by its type, and its references resolve across folders
			var exitDialog = GlobalDialogData.instance.ExitGameDialog.Get<DialogTwoButtonEntry>();
			Assert.Equal("Do you really want to quit?", exitDialog.Message.Get<LocalizedStringEntry>().GetLocalizedString());

			// tuning data from the remote-sync folders, by folder path
			var modes = GlobalOptions.instance.gameModeFolderRef.GetEntries();
			Assert.IsType<GameModeEntry>(Assert.Single(modes));
			Assert.NotNull(JsonManager.GetEntry<GameSettingsEntry>(901));

			// every entry is also catalogued under its base types
			Assert.Same(login, JsonManager.GetEntry<ManagedEntry>(login.id));
			Assert.Null(JsonManager.GetEntry<GameSettingsEntry>(login.id));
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
			var entry = GlobalLocalizedStringData.instance.Goal_Amount_Earned.Get<LocalizedStringEntry>();
			Assert.Equal("3 of 10", string.Format(entry.GetLocalizedString(), 3, 10));

			// a language without its own text falls back to English
			string language = LocalizedStringEntry.currentLanguage;
			var strings = entry.strings;
			try
			{
				LocalizedStringEntry.currentLanguage = "de";
				entry.strings = new[] { entry.strings[0], new LocalizedStringEntry.LocalizedText { language = "de", text = "{0} von {1}" } };
				Assert.Equal("3 von 10", string.Format(entry.GetLocalizedString(), 3, 10));
				LocalizedStringEntry.currentLanguage = "fr";
				Assert.Equal("3 of 10", string.Format(entry.GetLocalizedString(), 3, 10));
			}
			finally
			{
				LocalizedStringEntry.currentLanguage = language;
				entry.strings = strings;
			}
		}
	}
}
