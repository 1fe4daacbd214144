using UnityEngine;
using System;
using PlayerIOClient;
using SharedGameData;

/// <summary>
/// Provides debugging features.
/// </summary>
[AddComponentMenu("")]
public class DebugMenu : DebugMenuBase
{
	public static new DebugMenu instance { get { return Singleton<DebugMenu>.instance; } }
	
	public override void InitList()
	{
		AddButtonEntry("Disable collectible colliders", delegate
		{
			DisableCollectibleColliders();
		});
		
		AddButtonEntry("Access Admin Panel", delegate
		{
			DebugAdmin();
		});
		
		AddButtonEntry("Max Level, Mid Stats, Money", delegate
		{
			Cheat(60, 50, 100000, 1000);
		});
		
		AddButtonEntry("Win Race", delegate
		{
			DebugWin();
		});

		AddButtonEntry("Switch to Level 1 (La Clusaz)", delegate
		{
			SwitchLevel("New_Level01");
		});

		AddButtonEntry("Switch to Level 2", delegate
		{
			SwitchLevel("New_Level02");
		});

		AddButtonEntry("Switch to Level 3", delegate
		{
			SwitchLevel("New_Level03");
		});

		AddButtonEntry("Switch to Level 4 (Val Thorens)", delegate
		{
			SwitchLevel("New_Level04");
		});
		
		AddButtonEntry("Switch to Level 5 (Corvatsch)", delegate
		{
			SwitchLevel("New_Level05");
		});
		
		AddButtonEntry("Load Low-End Levels", delegate
		{
			DebugSetLoadQuality(false);
		});
		
		AddButtonEntry("Load High-End Levels", delegate
		{
			DebugSetLoadQuality(true);
		});
		
		AddButtonEntry("Reset to Tutorial on Enter", delegate
		{
			DebugSetVisited(false);
		});

		if(RaceManager.playerSkater != null)
		{
			string text = "Turn effect landing " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableLandingCloud==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(0);
			});

			text = "Turn effect rooster " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableRooster==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(1);
			});

			text = "Turn effect ghost rooster " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableGhostRooster==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(2);
			});

			text = "Turn effect speedlines " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableSpeedLines==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(3);
			});

			text = "Turn effect splatter " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableScreenSplatter==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(4);
			});

			text = "Turn effect distort ring " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableDistortionRing==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(5);
			});

			text = "Turn effect starburst " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableStarBurst==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(6);
			});

			text = "Turn effect failedtrick " + ((RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableFailedTrickEffect==true)?"On":"Off");
			AddButtonEntry(text, delegate
			{
				DebugDisableEffect(7);
			});
		}
		
		AddButtonEntry("Set Level 1", delegate
		{
			Cheat(1, 0, 0, 0);
		});
		
		AddButtonEntry("Set Level 30", delegate
		{
			Cheat(30, 0, 0, 0);
		});
		
		AddButtonEntry("Set Level 60", delegate
		{
			Cheat(60, 0, 0, 0);
		});
		
		AddButtonEntry("Set Stats 1", delegate
		{
			Cheat(0, 1, 0, 0);
		});
		
		AddButtonEntry("Set Stats 50", delegate
		{
			Cheat(0, 50, 0, 0);
		});
		
		AddButtonEntry("Set Stats 100", delegate
		{
			Cheat(0, 100, 0, 0);
		});
		
		AddButtonEntry("Add 100000 Cash", delegate
		{
			Cheat(0, 0, 100000, 0);
		});
		
		AddButtonEntry("Add 1000 Ice", delegate
		{
			Cheat(0, 0, 0, 1000);
		});

		AddButtonEntry("Add Ghost ", delegate
		{
			AddGhost(1);
		});

		AddButtonEntry("Remove Ghost ", delegate
		{
			AddGhost(-1);
		});

		AddButtonEntry("Print Mem general  ", delegate
		{
			PrintMemoryUsage(false);
		});
		
		AddButtonEntry("Print Mem specific ", delegate
		{
			PrintMemoryUsage(true);
		});
		
		AddButtonEntry("Print Mem all ", delegate
		{
			GetRuntimeMemoryForAll(true);
		});

		base.InitList();
	}

	void SendRandomGameChatMessage()
	{
		if (BaseGame.ActiveGameInstance != null)
		{
			int number = BaseGame.ActiveGameInstance.gameData.chatData.messages.Count + 1;
			BaseGame.ActiveGameInstance.SendGameChat("Test message #"+number);
		}
	}

	void SendRandomTourneyChatMessage()
	{
		if (BaseGame.ActiveGameInstance != null)
		{
			int number = BaseGame.ActiveGameInstance.tournamentData.chatData.messages.Count + 1;
			BaseGame.ActiveGameInstance.SendTournamentChat("Test message #"+number);
		}
	}

	void SendRandomPrivateChatMessage()
	{
		if (BaseGame.ActivePrivateChatInstance != null)
		{
			int number = BaseGame.ActivePrivateChatInstance.privateChatData.messages.Count + 1;
			BaseGame.ActivePrivateChatInstance.SendChatMessage("Test message #"+number);
		}
	}

	void DebugChat(string otherId)
	{
		PrivateChatManager.Connect("simple" + otherId);
		gameObject.SetActive(false);
	}

	void DebugWin()
	{
		if (RaceManager.instance != null)
		{
			RaceManager.instance.RunComplete();
		}
		gameObject.SetActive(false);
	}

	void SwitchLevel(string level)
	{
		if (LevelManager.instance != null)
		{
			LevelManager.instance.SetLevel(level);
		}
		gameObject.SetActive(false);
	}

	void DebugChatModeration()
	{
		ScreenStack.ChangeScreen<ScreenChatModeration>();
		gameObject.SetActive(false);
	}

	void DebugAdmin()
	{
		ScreenStack.ChangeScreen<ScreenAdmin>();
		gameObject.SetActive(false);
	}

	void DisableCollectibleColliders()
	{
		CollectibleManager.DebugCollidersDisabled = true;
		gameObject.SetActive(false);
	}
	
	void DebugSetLoadQuality(bool highEnd)
	{
		DeviceSupport.IsHighEnd = highEnd;
		GeneratedPlugin.DebugLog("Setting DeviceSupport.IsHighEnd to " + highEnd);
	}
	
	void DebugSetVisited (bool visited)
	{
		if (visited) {
			LoginManager.LastAccountType = LoginType.Simple;
		} else {
			LoginManager.LastAccountType = LoginType.Anonymous;
		}
		
		gameObject.SetActive(false);
	}

	void DebugDisableEffect(int i)
	{
		switch (i) {
		case 0: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableLandingCloud = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableLandingCloud; break;
		case 1: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableRooster = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableRooster; break;
		case 2: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableGhostRooster = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableGhostRooster; break;
		case 3: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableSpeedLines = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableSpeedLines; break;
		case 4: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableScreenSplatter = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableScreenSplatter; break;
		case 5: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableDistortionRing = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableDistortionRing; break;
		case 6: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableStarBurst = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableStarBurst; break;
		case 7: RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableFailedTrickEffect = !RaceManager.playerSkater.GetComponent<SnowboardEffects>().disableFailedTrickEffect; break;
		}
		
		gameObject.SetActive(false);
	}

	void Cheat(int level, int stats, int cash, int diamonds)
	{
		if (BaseGame.instance == null || BaseGame.MyClient == null) {
			GeneratedPlugin.DebugLog("Need to be logged in to cheat.");
			return;
   		}
		LobbyManager.Send(ProcessCheatMessage, ProcessCheatFailure, "Cheat", level, stats, cash, diamonds);
		gameObject.SetActive(false);
	}

	void ProcessCheatMessage(PlayerIOClient.Message message)
	{
		switch (message.Type)
		{
			case "Cheated":
				SecureProfileDataManager.GetSecureProfileData(null, null);
				InventoryManager.Refresh();
				break;
			
			default:
				GeneratedPlugin.DebugLogError("Unknown cheat response: " + message.Type);
				ProcessCheatFailure();
				break;
		}
	}
	
	void ProcessCheatFailure()
	{
	}

	void AddGhost(int num)
	{
		RaceManager.instance.ChangeNumberOfGhosts(RaceManager.instance.numSkatersToDisplay + num);
		gameObject.SetActive(false);
	}

	public void PrintMemoryUsage(bool isPrintIndividialObjectMemory)
	{
		GC.Collect();
		Debug.Log(String.Format("Memory profile: used mono heap: [{0}], total mono heap [{1}], used heap [{2}].", Profiler.GetMonoUsedSize().ToString("N0"), Profiler.GetMonoHeapSize().ToString("N0"), Profiler.usedHeapSize.ToString("N0")));
		Debug.Log(String.Format("Textures runtime memory: [{0}] bytes", GetRuntimeMemoryForObjectType<Texture>(isPrintIndividialObjectMemory).ToString("N0")));
		Debug.Log(String.Format("Mesh runtime memory: [{0}] bytes", GetRuntimeMemoryForObjectType<Mesh>(isPrintIndividialObjectMemory).ToString("N0")));
		Debug.Log(String.Format("Material  runtime memory: [{0}] bytes", GetRuntimeMemoryForObjectType<Material>(isPrintIndividialObjectMemory).ToString("N0")));
		Debug.Log(String.Format("Audio runtime memory: [{0}] bytes", GetRuntimeMemoryForObjectType<AudioClip>(isPrintIndividialObjectMemory).ToString("N0")));
		Debug.Log(String.Format("Animation runtime memory: [{0}] bytes", GetRuntimeMemoryForObjectType<Animation>(isPrintIndividialObjectMemory).ToString("N0")));
		Debug.Log(String.Format("Animation Clip runtime memory: [{0}] bytes", GetRuntimeMemoryForObjectType<AnimationClip>(isPrintIndividialObjectMemory).ToString("N0")));
	}
	/// <summary>
	/// returns the total runtime Memory used by for the specifed type
	/// </summary>
	public int GetRuntimeMemoryForObjectType<T>(bool isPrintIndividialObjectMemory=false, int minBytesUsedToShowObject = 1, bool isSortOutput = true) where T: UnityEngine.Object
	{
		int totalSize = 0;
		//get all the objects of the type
		UnityEngine.Object[] objects = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(T));
		//filter out the one we are not intersted in
		objects = System.Array.FindAll(objects, (UnityEngine.Object object1) => UnityEngine.Profiler.GetRuntimeMemorySize(object1) >= minBytesUsedToShowObject);
		//sort if you like
		if(isSortOutput)
			System.Array.Sort(objects, (UnityEngine.Object object1, UnityEngine.Object object2)=> UnityEngine.Profiler.GetRuntimeMemorySize(object1).CompareTo(UnityEngine.Profiler.GetRuntimeMemorySize(object2)));

		T objectT;
		foreach(UnityEngine.Object object1 in objects)
		{
			//print out every object;
			objectT = (T)object1;
			totalSize+=UnityEngine.Profiler.GetRuntimeMemorySize(objectT);
			if(isPrintIndividialObjectMemory)
			{
				Debug.Log(String.Format("[{0}] object [{1}] using [{2}] bytes of memory",typeof(T).Name, objectT.name, UnityEngine.Profiler.GetRuntimeMemorySize(objectT).ToString("N0")));
			}
		}
		//return the total runtime size for all objects of the type
		return totalSize;
	}
	public int GetRuntimeMemoryForAll(bool isPrintIndividialObjectMemory = false, int minBytesUsedToShowObject = 1, bool isSortOutput = true)
	{
		int totalSize = 0;
		//get all the objects of the type
		UnityEngine.Object[] objects = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
		//filter out the one we are not intersted in
		objects = System.Array.FindAll(objects, (UnityEngine.Object object1) => UnityEngine.Profiler.GetRuntimeMemorySize(object1) >= minBytesUsedToShowObject);
		//sort if you like
		if(isSortOutput)
			System.Array.Sort(objects, (UnityEngine.Object object1, UnityEngine.Object object2)=> UnityEngine.Profiler.GetRuntimeMemorySize(object1).CompareTo(UnityEngine.Profiler.GetRuntimeMemorySize(object2)));

		UnityEngine.Object objectT;
		foreach(UnityEngine.Object object1 in objects)
		{
			//print out every object;
			objectT = object1;
			if (objectT == null)
			{
				continue;
			}
			totalSize+=UnityEngine.Profiler.GetRuntimeMemorySize(objectT);
			if(isPrintIndividialObjectMemory)
			{
				Debug.Log("memory " + objectT.name + " is " +  UnityEngine.Profiler.GetRuntimeMemorySize(objectT).ToString("N0") + " bytes?");
			}
		}
		//return the total runtime size for all objects of the type
		return totalSize;
	}
}

public class GlobalDebugOptions : GlobalCommonDebugOptions
{
	static GlobalDebugOptions _instance;
	
	public static new GlobalDebugOptions instance
	{
		get
		{
			if (_instance == null)
			{
				if (GeneratedBuildData.instance.type != BuildMode.release)
				{
					var type = typeof(GlobalDebugOptions);
					_instance = Util.ResourcesLoad(type.Name, type) as GlobalDebugOptions;
				}
				
				if (_instance == null)
				{
					_instance = (GlobalDebugOptions)ScriptableObject.CreateInstance(typeof(GlobalDebugOptions));
#if (UNITY_EDITOR)
					//writes the defaults to the asset
					UnityEditor.EditorUtility.SetDirty(_instance);
#endif
				}
			}
			return _instance;
		}
	}

	public bool verbose_ScreenStore;
	public bool verbose_ScreenInventory;
}
