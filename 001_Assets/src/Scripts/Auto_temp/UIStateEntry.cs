using System;
using UnityEngine;

// A state of the screen stack: the screen on top, the persistent screens around it and the back stack beneath it.
[Serializable]
public class UIStateEntry : JsonToMonoEntry
{
	public const string prefabName = "UIState";

	[RequireType(typeof(GameObject))]
	public AssetManagerRef screen = string.Empty;

	[RequireType(typeof(GameObject))]
	public AssetManagerRef[] persistentScreens = new AssetManagerRef[0];

	[RequireType(typeof(GameObject))]
	public AssetManagerRef[] backStack = new AssetManagerRef[0];

	public override void PopulatePrefab(GameObject go)
	{
		UIState mono = (UIState)go.GetComponent(typeof(UIState));

		mono.screen = screen;
		mono.persistentScreens = persistentScreens;
		mono.backStack = backStack;
	}
}

[Serializable]
[JsonDataWrapper]
public class UIStateEntries
{
	public UIStateEntry[] entries;
}

[Serializable]
public class UIStateEntriesWrapper : JsonWrapper
{
	public UIStateEntries data;
}
