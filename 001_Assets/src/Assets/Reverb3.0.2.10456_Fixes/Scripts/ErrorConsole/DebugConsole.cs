/*
 * Collects Unity log messages into static per-type stores and shows one log type at a time in a
 * pooled list screen. Once RegisterLogCallback has run, OnLogEntry files each message twice: into
 * a collapsed map keyed by message text and into an uncollapsed list. It then sets the static
 * listNeedsUpdate flag. The filter, collapse and clear handlers change what is shown and set the
 * same flag. PoolUpdate highlights the matching buttons every frame and rebuilds the list only
 * when the flag is set. Because the stores and the callback are static, messages keep arriving
 * while no console is spawned and persist across despawn and respawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugConsole : PoolScreen
{
	public QUALARAButtonBase buttonClear;

	public QUALARAButtonBase buttonCollapse;

	public QUALARAButtonBase buttonMinimize;

	public QUALARAButtonBase buttonError;

	public QUALARAButtonBase buttonAssert;

	public QUALARAButtonBase buttonWarning;

	public QUALARAButtonBase buttonLog;

	public QUALARAButtonBase buttonException;

	public QUALARAList logList;

	/// <summary>
	/// Starts on ordinary log messages; only this initializer and the five filter handlers ever
	/// assign it.
	/// </summary>
	private LogType logTypeDisplayed = LogType.Log;

	private bool isCollapsed;

	/// <summary>
	/// For each log type, one entry per distinct message text; a repeat adds a timestamp to the
	/// existing entry instead of creating a new one.
	/// </summary>
	private static Dictionary<LogType, Dictionary<string, DebugConsole.LogEntry>> logsCollapsed = new Dictionary<LogType, Dictionary<string, DebugConsole.LogEntry>>();

	/// <summary>
	/// For each log type, every message in arrival order, each with a single timestamp.
	/// </summary>
	private static Dictionary<LogType, List<DebugConsole.LogEntry>> logsUncollapsed = new Dictionary<LogType, List<DebugConsole.LogEntry>>();

	/// <summary>
	/// Dirty flag shared by all instances; the first PoolUpdate that sees it set rebuilds its list
	/// and clears it.
	/// </summary>
	private static bool listNeedsUpdate = false;

	/// <summary>
	/// Keeps the callback from being registered more than once, however many times
	/// RegisterLogCallback is called.
	/// </summary>
	private static bool registered = false;

	public static void RegisterLogCallback()
	{
		if (!DebugConsole.registered)
		{
			Application.RegisterLogCallback(new Application.LogCallback(DebugConsole.OnLogEntry));
			DebugConsole.registered = true;
		}
	}

	/// <summary>
	/// Setting the flag makes the first PoolUpdate fill the list with messages collected before
	/// this screen existed.
	/// </summary>
	public override void OnScreenSpawn()
	{
		this.buttonClear.clickCallback += this.OnClear;
		this.buttonCollapse.clickCallback += this.OnCollapse;
		this.buttonMinimize.clickCallback += this.OnMinimize;
		this.buttonError.clickCallback += this.OnError;
		this.buttonAssert.clickCallback += this.OnAssert;
		this.buttonWarning.clickCallback += this.OnWarning;
		this.buttonLog.clickCallback += this.OnLog;
		this.buttonException.clickCallback += this.OnException;
		this.buttonClear.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Clear", false);
		this.buttonCollapse.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Collapse", false);
		this.buttonMinimize.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Minimize", false);
		this.buttonError.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Error", false);
		this.buttonAssert.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Assert", false);
		this.buttonWarning.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Warning", false);
		this.buttonLog.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Log", false);
		this.buttonException.transform.FindChild("Text").gameObject.GetComponent<QUALARAText>().SetUnlocalizedText("Exception", false);
		DebugConsole.listNeedsUpdate = true;
	}

	/// <summary>
	/// Turns all five filter buttons off, then turns on the one for logTypeDisplayed, so exactly
	/// one filter shows as on.
	/// </summary>
	public override void PoolUpdate()
	{
		this.buttonError.SetOn(false);
		this.buttonAssert.SetOn(false);
		this.buttonWarning.SetOn(false);
		this.buttonLog.SetOn(false);
		this.buttonException.SetOn(false);
		switch (this.logTypeDisplayed)
		{
		case LogType.Error:
			this.buttonError.SetOn(true);
			break;
		case LogType.Assert:
			this.buttonAssert.SetOn(true);
			break;
		case LogType.Warning:
			this.buttonWarning.SetOn(true);
			break;
		case LogType.Log:
			this.buttonLog.SetOn(true);
			break;
		case LogType.Exception:
			this.buttonException.SetOn(true);
			break;
		default:
			// Not reachable from the shown handlers, which set only the five types above.
			throw new ArgumentOutOfRangeException();
		}
		this.buttonCollapse.SetOn(this.isCollapsed);
		// Handlers and log arrivals only set the flag, so any number of them within one frame cost
		// a single rebuild here.
		if (DebugConsole.listNeedsUpdate)
		{
			this.UpdateList();
			DebugConsole.listNeedsUpdate = false;
		}
	}

	/// <summary>
	/// Empties both stores for every type; the next frame rebuilds an empty list.
	/// </summary>
	public void Clear()
	{
		DebugConsole.logsCollapsed.Clear();
		DebugConsole.logsUncollapsed.Clear();
		DebugConsole.listNeedsUpdate = true;
	}

	private void UpdateList()
	{
		// The list is rebuilt from scratch each time rather than appended to.
		this.logList.Clear();
		if (this.isCollapsed)
		{
			Dictionary<string, DebugConsole.LogEntry> dictionary;
			// A type with no messages yet has no key, so the list stays empty.
			if (DebugConsole.logsCollapsed.TryGetValue(this.logTypeDisplayed, out dictionary))
			{
				List<DebugConsole.LogEntry> list = new List<DebugConsole.LogEntry>();
				foreach (DebugConsole.LogEntry item in dictionary.Values)
				{
					list.Add(item);
				}
				// Orders entries by their most recent occurrence, oldest first: A logged at t1 and
				// t5 and B at t3 gives B, then A. Indexing the last time is valid because every
				// LogEntry gets one timestamp in its constructor.
				list.Sort((DebugConsole.LogEntry x, DebugConsole.LogEntry y) => x.LogTimes[x.LogTimes.Count - 1].CompareTo(y.LogTimes[y.LogTimes.Count - 1]));
				foreach (DebugConsole.LogEntry collapsedEntry in list)
				{
					this.AddNewElementEntry(collapsedEntry);
				}
			}
		}
		else
		{
			List<DebugConsole.LogEntry> list2;
			// These lists are already in arrival order, so no sort is needed.
			if (DebugConsole.logsUncollapsed.TryGetValue(this.logTypeDisplayed, out list2))
			{
				foreach (DebugConsole.LogEntry collapsedEntry2 in list2)
				{
					this.AddNewElementEntry(collapsedEntry2);
				}
			}
		}
	}

	private void AddNewElementEntry(DebugConsole.LogEntry collapsedEntry)
	{
		ElementConsoleErrorEntry elementConsoleErrorEntry = new ElementConsoleErrorEntry();
		// The row title comes from the message and the description from the stack trace, each
		// passed through SubstringSafe with start 0 and length 1024.
		elementConsoleErrorEntry.title = collapsedEntry.Message.SubstringSafe(0, 1024);
		elementConsoleErrorEntry.description = collapsedEntry.StackTrace.SubstringSafe(0, 1024);
		PoolRef poolRef = elementConsoleErrorEntry.SpawnOrStubPrefab();
		this.logList.AddListElement(poolRef);
	}

	/// <summary>
	/// Matching is on exact message text, so the collapsed entry keeps the stack trace of the first
	/// occurrence. Logging "x" three times gives one collapsed entry with three LogTimes and three
	/// uncollapsed entries.
	/// </summary>
	private static void OnLogEntry(string error, string stack, LogType type)
	{
		if (!DebugConsole.logsCollapsed.ContainsKey(type))
		{
			DebugConsole.logsCollapsed.Add(type, new Dictionary<string, DebugConsole.LogEntry>());
		}
		if (!DebugConsole.logsCollapsed[type].ContainsKey(error))
		{
			DebugConsole.logsCollapsed[type].Add(error, new DebugConsole.LogEntry(error, type, stack));
		}
		else
		{
			DebugConsole.logsCollapsed[type][error].AddLogTimeNow();
		}
		if (!DebugConsole.logsUncollapsed.ContainsKey(type))
		{
			DebugConsole.logsUncollapsed.Add(type, new List<DebugConsole.LogEntry>());
		}
		// A separate entry from the collapsed one, so each uncollapsed row carries only its own
		// timestamp.
		DebugConsole.logsUncollapsed[type].Add(new DebugConsole.LogEntry(error, type, stack));
		DebugConsole.listNeedsUpdate = true;
	}

	/// <summary>
	/// Each filter handler swaps the displayed type and marks the list for a rebuild; the stored
	/// logs are untouched.
	/// </summary>
	private void OnException()
	{
		this.logTypeDisplayed = LogType.Exception;
		DebugConsole.listNeedsUpdate = true;
	}

	private void OnLog()
	{
		this.logTypeDisplayed = LogType.Log;
		DebugConsole.listNeedsUpdate = true;
	}

	private void OnWarning()
	{
		this.logTypeDisplayed = LogType.Warning;
		DebugConsole.listNeedsUpdate = true;
	}

	private void OnAssert()
	{
		this.logTypeDisplayed = LogType.Assert;
		DebugConsole.listNeedsUpdate = true;
	}

	private void OnError()
	{
		this.logTypeDisplayed = LogType.Error;
		DebugConsole.listNeedsUpdate = true;
	}

	/// <summary>
	/// Hides the console and toggles the floating debug button through the spawner; the logs stay
	/// in the static stores.
	/// </summary>
	private void OnMinimize()
	{
		base.Despawn();
		DebugMenuSpawner.ToggleButton();
	}

	private void OnCollapse()
	{
		// Both stores are filled on every message, so switching modes only needs a rebuild.
		this.isCollapsed = !this.isCollapsed;
		DebugConsole.listNeedsUpdate = true;
	}

	private void OnClear()
	{
		this.Clear();
	}

	/// <summary>
	/// One log message with its type, stack trace and the local times it occurred. The constructor
	/// records the first time, so LogTimes is never empty.
	/// </summary>
	public class LogEntry
	{
		public LogType Type
		{
			get;
			private set;
		}

		public string Message
		{
			get;
			private set;
		}

		public string StackTrace
		{
			get;
			private set;
		}

		public List<DateTime> LogTimes
		{
			get;
			private set;
		}

		public LogEntry(string error, LogType type, string stack)
		{
			this.LogTimes = new List<DateTime>();
			this.StackTrace = stack;
			this.Type = type;
			this.Message = error;
			this.AddLogTimeNow();
		}

		public void AddLogTimeNow()
		{
			this.LogTimes.Add(DateTime.Now);
		}
	}
}
