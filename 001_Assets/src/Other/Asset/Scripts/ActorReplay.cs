/// <summary>
/// Records a skater's motion, locomotion states, tricks and trick entries as timestamped lists in
/// an ActorReplayData, plays them back by time, and converts them to and from a versioned byte
/// format. Record methods append samples only in time order. The Render methods walk forward from
/// per-list cursors that Reset zeroes (Blink zeroes only the transform cursor), so query times are
/// expected not to decrease between rewinds. ConvertReplayData writes a raw Int32 version followed
/// by a BZip2-compressed body of identity fields, counts, packed transforms and the event lists.
/// LoadReplayData reads that layout back and also reads uncompressed format versions 6 and below.
/// WriteCompressedTransforms and ReadCompressedTransforms must keep the same per-frame flag byte
/// and field order.
/// </summary>
public class ActorReplay : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Flags packed into the header byte of each compressed transform frame. Bits 0–1 pick the
	/// dropped quaternion component and bit 2 gives its sign. Bit 4 marks a timestamp stored as a
	/// one-byte delta, bit 5 marks a position stored as three signed-byte deltas, and bit 6 is the
	/// fakey flag. Zero-valued members name the cleared state of each field and are tested by
	/// masking, e.g. (bits &amp; DiffFrameTimestamp) == KeyFrameTimestamp.
	/// </summary>
	private enum TransformBits
	{
		DropQuaternionX = 0,
		DropQuaternionY = 1,
		DropQuaternionZ = 2,
		DropQuaternionW = 3,
		DropQuaternionMask = 3,
		PositiveQuaternionComponent = 0,
		NegativeQuaternionComponent = 4,
		SignQuaternionComponentMask = 4,
		KeyFrameTimestamp = 0,
		DiffFrameTimestamp = 16,
		TimestampMask = 16,
		KeyFramePosition = 0,
		DiffFramePosition = 32,
		PositionMask = 32,
		NotFakey = 0,
		Fakey = 64,
		FakeyMask = 64
	}

	/// <summary>
	/// Equals the largest step one position delta byte can carry per axis: 127 × 0.01968504 ≈ 2.5.
	/// Larger moves become position keyframes.
	/// </summary>
	private const float MaxDistancePerFrame = 2.5f;

	/// <summary>
	/// Its square, 0.000625, is the squared position error above which WriteCompressedTransforms
	/// stores a full position.
	/// </summary>
	private const float MinDistanceResolution = 0.025f;

	/// <summary>
	/// Equals the largest gap one timestamp delta byte can carry: 255 × 0.0013071896 ≈ 0.3333.
	/// </summary>
	private const float MaxTimeBetweenFrames = 0.33333334f;

	/// <summary>
	/// Timestamp error above which a frame stores its full float timestamp instead of a delta byte.
	/// </summary>
	private const float MinTimeResolution = 0.01f;

	/// <summary>
	/// Written as the header of every converted replay and used to choose which writer branches
	/// run; LoadReplayData refuses anything higher.
	/// </summary>
	private static int replayVersion = 11;

	public float y_offset = 2f;

	/// <summary>
	/// When true, Reset keeps the assigned replayData and lowers the skater's input enable count
	/// instead of starting a fresh recording.
	/// </summary>
	internal bool runningFromReplay;

	/// <summary>
	/// Recorded transforms are spaced at least 1 / samplesPerSecond apart; at 20 that is 0.05.
	/// </summary>
	public int samplesPerSecond = 20;

	public int maxSamplesBeforeKeyframe = 100;

	public ActorReplayData replayData;

	internal Skater skater;

	public float x_offset;

	/// <summary>
	/// Added to the z of positions returned by RenderTransform.
	/// </summary>
	public float z_offset;

	/// <summary>
	/// Forward-only cursor into replayData.transforms, so each RenderTransform call resumes
	/// scanning from the last bracketing frame instead of from the start.
	/// </summary>
	private int leftHandIndex;

	/// <summary>
	/// Cursors for RenderState, RenderTrick and RenderTrickEntry; each holds the index of the last
	/// entry already passed and only moves forward until Reset.
	/// </summary>
	private int stateRenderIndex;

	private int trickRenderIndex;

	private int trickEntryRenderIndex;

	public UnityEngine.Transform uiHudOppontentName;

	internal UnityEngine.Transform replayerNameObject;

	/// <summary>
	/// Caches the Skater on the same GameObject; RenderTransform's fallback and the default results
	/// of RenderState and RenderTrick read it.
	/// </summary>
	public void Awake()
	{
		this.skater = base.GetComponent <Skater>();
	}

	/// <summary>
	/// Prepares either a playback of the current replayData or a fresh recording, and rewinds all
	/// four playback cursors in both cases.
	/// </summary>
	public void Reset()
	{
		// Playback keeps the replayData already assigned and only adjusts the PlayerInput on the
		// skater.
		if (this.runningFromReplay)
		{
			this.skater.GetComponent <PlayerInput>().DecreaseInputEnable();
		}
		else
		{
			// A new recording starts empty. Its name comes from the stored preference (default
			// "You") and is replaced by the user name when a game instance exists and that name is
			// non-empty.
			this.replayData = new ActorReplayData();
			this.replayData.name = UnityEngine.PlayerPrefs.GetString("ReplayLeaderboardName", "You");
			if (BaseGame.instance != null && !string.IsNullOrEmpty(BaseGame.MyUserName))
			{
				this.replayData.name = BaseGame.MyUserName;
			}
		}
		// Zeroed on both paths so the next playback starts from the first entry of every list.
		this.stateRenderIndex = 0;
		this.leftHandIndex = 0;
		this.trickRenderIndex = 0;
		this.trickEntryRenderIndex = 0;
	}

	/// <summary>
	/// Sets p and every descendant to the "Default" layer, depth-first; enumerating a Transform
	/// yields only its direct children, and the recursion reaches deeper levels.
	/// </summary>
	private void AssignLayerToDefaultRecursive(UnityEngine.Transform p)
	{
		p.gameObject.layer = UnityEngine.LayerMask.NameToLayer("Default");
		foreach (object obj in p)
		{
			UnityEngine.Transform p2 = (UnityEngine.Transform)obj;
			this.AssignLayerToDefaultRecursive(p2);
		}
	}

	/// <summary>
	/// Appends a transform sample only if the list exists, the timestamp is not earlier than the
	/// last sample, and at least 1 / samplesPerSecond has passed since it; otherwise the sample is
	/// dropped without notice.
	/// </summary>
	public void RecordTransform(UnityEngine.Vector3 pos, UnityEngine.Quaternion rot, float turnCommit, bool f, float timestamp)
	{
		if (this.replayData == null || this.replayData.transforms == null)
		{
			return;
		}
		if (this.replayData.transforms.Count > 0)
		{
			// Out-of-order samples are discarded so the list stays sorted by time, which
			// RenderTransform's forward scan relies on.
			if (timestamp < this.replayData.transforms[this.replayData.transforms.Count - 1].timestamp)
			{
				return;
			}
			// Example at 20 samples per second: after a sample at 1.00, a sample at 1.03 is
			// rejected and one at 1.06 is kept.
			if (timestamp - this.replayData.transforms[this.replayData.transforms.Count - 1].timestamp < 1f / (float)this.samplesPerSecond)
			{
				return;
			}
		}
		ReplayTransformData replayTransformData = new ReplayTransformData(pos, rot, turnCommit, f, timestamp);
		this.replayData.transforms.Add(replayTransformData);
	}

	/// <summary>
	/// Rewinds only the transform cursor, so the next RenderTransform scans from the first frame;
	/// state and trick cursors are untouched.
	/// </summary>
	public void Blink()
	{
		this.leftHandIndex = 0;
	}

	/// <summary>
	/// Interpolates between the two frames that bracket the query time and also returns an averaged
	/// velocity. The scan starts at leftHandIndex and advances it.
	/// </summary>
	public void RenderTransform(out UnityEngine.Vector3 pos, out UnityEngine.Quaternion rot, out UnityEngine.Vector3 vel, out float turnCommit, out bool fakey, float timestamp)
	{
		// Velocity stays zero on every path except the interpolating one.
		vel = UnityEngine.Vector3.zero;
		if (this.replayData == null || this.replayData.transforms == null)
		{
			// With no data the skater's live pose is returned, so callers still get a usable
			// result.
			GeneratedPlugin.DebugLog("missing replay data");
			pos = ((UnityEngine.Component)this.skater).transform.position;
			rot = ((UnityEngine.Component)this.skater).transform.rotation;
			turnCommit = this.skater.riding.turnCommitment;
			fakey = this.skater.fakey;
			return;
		}
		// Once the cursor is past the end, the last frame is held.
		if (this.leftHandIndex >= this.replayData.transforms.Count)
		{
			GeneratedPlugin.DebugLog("Replay ran out of entries");
			pos = this.replayData.transforms[this.replayData.transforms.Count - 1].position;
			pos.z += this.z_offset;
			rot = this.replayData.transforms[this.replayData.transforms.Count - 1].rotation;
			turnCommit = this.replayData.transforms[this.replayData.transforms.Count - 1].turnCommit;
			fakey = this.replayData.transforms[this.replayData.transforms.Count - 1].fakey;
			return;
		}
		UnityEngine.Vector3 fromPosition = this.replayData.transforms[this.leftHandIndex].position;
		UnityEngine.Quaternion fromRotation = this.replayData.transforms[this.leftHandIndex].rotation;
		float fromTurnCommit = this.replayData.transforms[this.leftHandIndex].turnCommit;
		fakey = this.replayData.transforms[this.leftHandIndex].fakey;
		// Each pass tests the frame after i. If the query time is later, that frame becomes the
		// "from" frame and the cursor advances; otherwise frames i and i+1 bracket the time.
		// Example: frames at 0.00, 0.05 and 0.10, cursor 0, query 0.07: i = 0 moves the cursor to
		// 1, then i = 1 stops with interval 0.05, elapsed 0.02 and blend factor 0.4.
		for (int i = this.leftHandIndex; i < this.replayData.transforms.Count - 1; i++)
		{
			if (timestamp > this.replayData.transforms[i + 1].timestamp)
			{
				fromPosition = this.replayData.transforms[i + 1].position;
				fromRotation = this.replayData.transforms[i + 1].rotation;
				fromTurnCommit = this.replayData.transforms[i + 1].turnCommit;
				fakey = this.replayData.transforms[i + 1].fakey;
				this.leftHandIndex++;
			}
			else
			{
				UnityEngine.Vector3 toPosition = this.replayData.transforms[i + 1].position;
				UnityEngine.Quaternion toRotation = this.replayData.transforms[i + 1].rotation;
				float toTurnCommit = this.replayData.transforms[i + 1].turnCommit;
				// Fakey is a flag, so it is taken from the later frame rather than blended.
				fakey = this.replayData.transforms[i + 1].fakey;
				float interval = this.replayData.transforms[i + 1].timestamp - this.replayData.transforms[i].timestamp;
				// Frames under 0.001 apart would make the blend factor huge or undefined, so the
				// later frame is returned directly.
				if (interval < 0.001f)
				{
					pos = toPosition;
					rot = toRotation;
					turnCommit = toTurnCommit;
					return;
				}
				float elapsed = timestamp - this.replayData.transforms[i].timestamp;
				pos = UnityEngine.Vector3.Lerp(fromPosition, toPosition, elapsed / interval);
				pos.z += this.z_offset;
				// When the two rotations differ by more than 90 degrees, the earlier rotation and
				// turn commitment are held instead of being blended.
				if (UnityEngine.Quaternion.Angle(fromRotation, toRotation) > 90f)
				{
					rot = fromRotation;
					turnCommit = fromTurnCommit;
				}
				else
				{
					rot = UnityEngine.Quaternion.Slerp(fromRotation, toRotation, elapsed / interval);
					turnCommit = UnityEngine.Mathf.Lerp(fromTurnCommit, toTurnCommit, elapsed / interval);
				}
				vel = UnityEngine.Vector3.zero;
				// In this branch leftHandIndex equals i, so j + 1 never passes the bracketing
				// frame. Up to ten segment velocities (position change over time change) ending at
				// that frame are summed and divided by 10. Example: with leftHandIndex 1, segments
				// 0–1 and 1–2 are summed and the total is divided by 10.
				for (int j = UnityEngine.Mathf.Max(0, this.leftHandIndex - 9); j < this.leftHandIndex + 1; j++)
				{
					vel += (this.replayData.transforms[j + 1].position - this.replayData.transforms[j].position) / (this.replayData.transforms[j + 1].timestamp - this.replayData.transforms[j].timestamp);
				}
				vel /= 10f;
				return;
			}
		}
		// Reached when the query time is past every frame after the cursor; the last frame is
		// returned.
		pos = fromPosition;
		pos.z += this.z_offset;
		rot = fromRotation;
		turnCommit = fromTurnCommit;
	}

	/// <summary>
	/// Returns only the position; like any RenderTransform call, it advances leftHandIndex.
	/// </summary>
	public UnityEngine.Vector3 GetPositionFromTime(float t)
	{
		UnityEngine.Vector3 position;
		UnityEngine.Quaternion rotation;
		UnityEngine.Vector3 velocity;
		float turnCommit;
		bool fakey;
		this.RenderTransform(out position, out rotation, out velocity, out turnCommit, out fakey, t);
		return position;
	}

	/// <summary>
	/// Appends a locomotion state change. A timestamp earlier than the last entry is ignored, and
	/// equal timestamps are kept.
	/// </summary>
	public void RecordState(Skater.Loco state, float timestamp)
	{
		if (this.replayData == null || this.replayData.states == null)
		{
			return;
		}
		if (this.replayData.states.Count > 0 && timestamp < this.replayData.states[this.replayData.states.Count - 1].timestamp)
		{
			return;
		}
		ReplayStateData item = new ReplayStateData(state, timestamp);
		this.replayData.states.Add(item);
	}

	/// <summary>
	/// Returns the state of the latest entry with a timestamp strictly before the query time. If no
	/// entry has been passed, it returns the skater's current lState.
	/// </summary>
	public Skater.Loco RenderState(float timestamp)
	{
		if (this.replayData != null && this.replayData.states == null)
		{
			GeneratedPlugin.DebugLog("Replay - no states");
			return Skater.Loco.Idling;
		}
		if (this.stateRenderIndex > this.replayData.states.Count)
		{
			GeneratedPlugin.DebugLog("Replay ran out of state entries");
			return this.replayData.states[this.replayData.states.Count - 1].locoState;
		}
		Skater.Loco result = this.skater.lState;
		for (int i = this.stateRenderIndex; i < this.replayData.states.Count; i++)
		{
			if (timestamp > this.replayData.states[i].timestamp)
			{
				// The cursor stores the index of the entry just passed, not the next one. The next
				// call re-reads that entry and keeps returning it until a later one is passed.
				// Example: with entries at 1.0 and 2.0, query 1.5 sets the cursor to 0 and returns
				// the first state, and query 1.8 returns it again.
				this.stateRenderIndex = i;
				result = this.replayData.states[i].locoState;
			}
			else
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Follows the same ordering rule as RecordState, for trick types.
	/// </summary>
	public void RecordTrick(Skater.TrickType trick, float timestamp)
	{
		if (this.replayData == null || this.replayData.tricks == null)
		{
			return;
		}
		if (this.replayData.tricks.Count > 0 && timestamp < this.replayData.tricks[this.replayData.tricks.Count - 1].timestamp)
		{
			return;
		}
		ReplayTrickData item = new ReplayTrickData(trick, timestamp);
		this.replayData.tricks.Add(item);
	}

	public void RecordTrickEntry(int trickId, float timestamp, int success, int rot)
	{
		if (this.replayData == null || this.replayData.trickEntries == null)
		{
			return;
		}
		if (this.replayData.trickEntries.Count > 0 && timestamp < this.replayData.trickEntries[this.replayData.trickEntries.Count - 1].timestamp)
		{
			return;
		}
		// The constructor takes rotation before success, the same order LoadReplayData uses.
		ReplayTrickEntryData item = new ReplayTrickEntryData(trickId, timestamp, rot, success);
		this.replayData.trickEntries.Add(item);
	}

	/// <summary>
	/// Does the same forward-cursor lookup as RenderState over tricks. Before any entry is passed
	/// it falls back to the skater's current trickType, and a null list yields Air.
	/// </summary>
	public Skater.TrickType RenderTrick(float timestamp)
	{
		if (this.replayData.tricks == null)
		{
			GeneratedPlugin.DebugLog("Replay - no tricks");
			return Skater.TrickType.Air;
		}
		if (this.trickRenderIndex > this.replayData.tricks.Count)
		{
			GeneratedPlugin.DebugLog("Replay ran out of trick entries");
			return this.replayData.tricks[this.replayData.tricks.Count - 1].trickType;
		}
		Skater.TrickType result = this.skater.trickType;
		for (int i = this.trickRenderIndex; i < this.replayData.tricks.Count; i++)
		{
			if (timestamp > this.replayData.tricks[i].timestamp)
			{
				this.trickRenderIndex = i;
				result = this.replayData.tricks[i].trickType;
			}
			else
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Does the same lookup over trick entries and returns the id, success and rotation of the
	/// latest passed entry. It returns -1 with zeros before any entry is passed, and 0 when the
	/// list is null.
	/// </summary>
	public int RenderTrickEntry(float timestamp, out int success, out int rotation)
	{
		success = 0;
		rotation = 0;
		if (this.replayData.trickEntries == null)
		{
			return 0;
		}
		if (this.trickEntryRenderIndex > this.replayData.trickEntries.Count)
		{
			GeneratedPlugin.DebugLog("Replay ran out of trick entries");
			return this.replayData.trickEntries[this.replayData.trickEntries.Count - 1].trickID;
		}
		int result = -1;
		for (int i = this.trickEntryRenderIndex; i < this.replayData.trickEntries.Count; i++)
		{
			if (timestamp > this.replayData.trickEntries[i].timestamp)
			{
				this.trickEntryRenderIndex = i;
				result = this.replayData.trickEntries[i].trickID;
				success = (int)this.replayData.trickEntries[i].success;
				rotation = this.replayData.trickEntries[i].rotation;
			}
			else
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Appends "ReplayData" and a type suffix to the level name, e.g. level "Park" with Replay
	/// gives "ParkReplayDataReplay"; a type not listed gets no suffix.
	/// </summary>
	public static string GetReplayFileName(string level, ActorReplayData.FileType type)
	{
		string fileName = level + "ReplayData";
		switch (type)
		{
		case ActorReplayData.FileType.Default:
			fileName += "Default";
			break;
		case ActorReplayData.FileType.Replay:
			fileName += "Replay";
			break;
		case ActorReplayData.FileType.Download:
			fileName += "Download";
			break;
		}
		return fileName;
	}

	/// <summary>
	/// Parses bytes laid out as ConvertReplayData writes them into a new ActorReplayData. Rejected
	/// versions and any exception are reported through badData instead of being thrown, and fields
	/// read before a failure stay in the result.
	/// </summary>
	public static ActorReplayData LoadReplayData(byte[] byte_data, ProfessionalEntry professional = null)
	{
		ActorReplayData actorReplayData = new ActorReplayData();
		System.IO.MemoryStream input = new System.IO.MemoryStream(byte_data);
		System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(input);
		try
		{
			// The version is a raw Int32 outside any compression, so it can be read before
			// choosing how to decode the rest.
			int version = binaryReader.ReadInt32();
			if (version < ActorReplay.replayVersion)
			{
				GeneratedPlugin.DebugLog(string.Concat(new object[]
				{
					"Replay data old version ",
					version,
					" should be ",
					ActorReplay.replayVersion
				}));
			}
			else if (version > ActorReplay.replayVersion)
			{
				GeneratedPlugin.DebugLogError(string.Concat(new object[]
				{
					"Replay data from the future (version ",
					version,
					", current ",
					ActorReplay.replayVersion,
					")? Marking as bad."
				}));
				actorReplayData.badData = true;
				return actorReplayData;
			}
			// Versions 7 to 10 are refused, versions 6 and below are read uncompressed, and 11 is
			// decompressed.
			if (version > 6 && version < 11)
			{
				GeneratedPlugin.DebugLogError(string.Concat(new object[]
				{
					"Replay data from one of the no longer supported compressed versions. (version ",
					version,
					", current ",
					ActorReplay.replayVersion,
					") Marking as bad."
				}));
				actorReplayData.badData = true;
				return actorReplayData;
			}
			if (version >= 11)
			{
				// The body after the 4-byte header is a BZip2 stream; a new reader is built over
				// it, and all later reads see the decompressed bytes.
				input = new System.IO.MemoryStream(byte_data, 4, byte_data.Length - 4);
				ICSharpCode.SharpZipLib.BZip2.BZip2InputStream baseInputStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(input);
				binaryReader = new System.IO.BinaryReader(baseInputStream);
			}
			// Strings are stored as a character count followed by the characters, matching
			// ConvertReplayData.
			int nameLength = binaryReader.ReadInt32();
			actorReplayData.name = new string(binaryReader.ReadChars(nameLength));
			// Used for versions below 4, which have no user id field.
			actorReplayData.userId = GlobalOptions.instance.anonymousAccountName;
			if (version >= 4)
			{
				int userIdLength = binaryReader.ReadInt32();
				actorReplayData.userId = new string(binaryReader.ReadChars(userIdLength));
			}
			// Versions below 6 carry one extra Int32 here; it is read and discarded to keep the
			// following fields aligned.
			if (version < 6)
			{
				binaryReader.ReadInt32();
			}
			int countryId = binaryReader.ReadInt32();
			actorReplayData.countryId = (SharedGameData.Country)countryId;
			int skier = binaryReader.ReadInt32();
			actorReplayData.isSkier = (skier != 0);
			int skinCount = binaryReader.ReadInt32();
			actorReplayData.skinIds.Clear();
			for (int i = 0; i < skinCount; i++)
			{
				actorReplayData.skinIds.Add(binaryReader.ReadInt32());
			}
			// All four counts come before any list data, so the sections must be read in this
			// order: transforms, states, tricks, trick entries.
			int transformCount = binaryReader.ReadInt32();
			int stateCount = binaryReader.ReadInt32();
			int trickCount = binaryReader.ReadInt32();
			int trickEntryCount = binaryReader.ReadInt32();
			// Versions below 7 store each transform as raw floats plus a fakey byte; later
			// versions use the packed layout of ReadCompressedTransforms.
			if (version < 7)
			{
				for (int j = 0; j < transformCount; j++)
				{
					float x = binaryReader.ReadSingle();
					float y = binaryReader.ReadSingle();
					float z = binaryReader.ReadSingle();
					float rotX = binaryReader.ReadSingle();
					float rotY = binaryReader.ReadSingle();
					float rotZ = binaryReader.ReadSingle();
					float rotW = binaryReader.ReadSingle();
					float turnCommit = binaryReader.ReadSingle();
					bool fakey = binaryReader.ReadByte() > 0;
					float timestamp = binaryReader.ReadSingle();
					ReplayTransformData item = new ReplayTransformData(new UnityEngine.Vector3(x, y, z), new UnityEngine.Quaternion(rotX, rotY, rotZ, rotW), turnCommit, fakey, timestamp);
					actorReplayData.transforms.Add(item);
				}
			}
			else
			{
				actorReplayData.transforms = ActorReplay.ReadCompressedTransforms(binaryReader, transformCount, version);
			}
			for (int k = 0; k < stateCount; k++)
			{
				// States and tricks are stored as a char and cast back to their enums.
				char locoState = binaryReader.ReadChar();
				float timestamp2 = binaryReader.ReadSingle();
				ReplayStateData item2 = new ReplayStateData((Skater.Loco)locoState, timestamp2);
				actorReplayData.states.Add(item2);
			}
			for (int l = 0; l < trickCount; l++)
			{
				char trickType = binaryReader.ReadChar();
				float timestamp3 = binaryReader.ReadSingle();
				ReplayTrickData item3 = new ReplayTrickData((Skater.TrickType)trickType, timestamp3);
				actorReplayData.tricks.Add(item3);
			}
			for (int m = 0; m < trickEntryCount; m++)
			{
				int trickID = binaryReader.ReadInt32();
				float timestamp4 = binaryReader.ReadSingle();
				int success = 0;
				// Versions below 5 store no success or rotation. Success becomes 0, and rotation
				// comes from the trick's definition when the id is positive and found; otherwise
				// it is 360.
				int maxRotation = 360;
				if (version >= 5)
				{
					success = binaryReader.ReadInt32();
					maxRotation = binaryReader.ReadInt32();
				}
				else if (trickID > 0)
				{
					TrickEntry trickEntry = TrickEntry.GetTrickEntry(trickID);
					if (trickEntry != null)
					{
						maxRotation = trickEntry.maxRotation;
					}
				}
				ReplayTrickEntryData item4 = new ReplayTrickEntryData(trickID, timestamp4, maxRotation, success);
				actorReplayData.trickEntries.Add(item4);
			}
			binaryReader.Close();
			// Professional data overrides the identity fields read from the stream. The name
			// changes only if a localized name exists, and the skins change only if any are
			// listed.
			if (professional != null)
			{
				LocalizedStringEntry localizedStringEntry = professional.characterName.Get<LocalizedStringEntry>();
				if (localizedStringEntry != null)
				{
					actorReplayData.name = localizedStringEntry.GetLocalizedString();
				}
				actorReplayData.countryId = professional.countryId;
				actorReplayData.isSkier = professional.isSkier;
				if (professional.skinIds != null && professional.skinIds.Length > 0)
				{
					actorReplayData.skinIds = new System.Collections.Generic.List<int>();
					for (int n = 0; n < professional.skinIds.Length; n++)
					{
						actorReplayData.skinIds.Add(professional.skinIds[n].id);
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			// Any read failure, such as a truncated or corrupt stream, ends parsing here with
			// badData set; the partly filled object is still returned.
			GeneratedPlugin.DebugLogWarning("Tried to load bad replay: " + ex.ToString());
			actorReplayData.badData = true;
		}
		return actorReplayData;
	}

	/// <summary>
	/// Rebuilds count transforms. Each frame has a flag byte, then a timestamp and a position, each
	/// either full or as deltas from the previous decoded values, then a turn byte and three
	/// quaternion components. lastTimestamp and lastPosition must track the same values
	/// WriteCompressedTransforms tracked, or the deltas drift.
	/// </summary>
	private static System.Collections.Generic.List<ReplayTransformData> ReadCompressedTransforms(System.IO.BinaryReader stream, int count, int version)
	{
		System.Collections.Generic.List<ReplayTransformData> list = new System.Collections.Generic.List<ReplayTransformData>();
		float lastTimestamp = 0f;
		UnityEngine.Vector3 lastPosition = UnityEngine.Vector3.zero;
		for (int i = 0; i < count; i++)
		{
			ActorReplay.TransformBits transformBits = (ActorReplay.TransformBits)stream.ReadByte();
			float frameTimestamp = 0f;
			if ((transformBits & ActorReplay.TransformBits.DiffFrameTimestamp) == ActorReplay.TransformBits.KeyFrameTimestamp)
			{
				frameTimestamp = stream.ReadSingle();
			}
			else
			{
				// Each step is 0.0013071896, the reciprocal of the writer's factor 765; e.g. byte
				// 38 adds about 0.0497.
				frameTimestamp = (float)stream.ReadByte() * 0.0013071896f + lastTimestamp;
			}
			lastTimestamp = frameTimestamp;
			float x = 0f;
			float y = 0f;
			float z = 0f;
			if ((transformBits & ActorReplay.TransformBits.DiffFramePosition) == ActorReplay.TransformBits.KeyFramePosition)
			{
				x = stream.ReadSingle();
				y = stream.ReadSingle();
				z = stream.ReadSingle();
			}
			else
			{
				// Signed bytes step by 0.01968504, the reciprocal of the writer's 50.8; e.g. -10
				// moves that axis back by about 0.197.
				x = (float)stream.ReadSByte() * 0.01968504f + lastPosition.x;
				y = (float)stream.ReadSByte() * 0.01968504f + lastPosition.y;
				z = (float)stream.ReadSByte() * 0.01968504f + lastPosition.z;
			}
			lastPosition = new UnityEngine.Vector3(x, y, z);
			// Turn commitment is stored scaled by 127, so -127..127 maps back to -1..1.
			float turnCommit = (float)stream.ReadSByte() / 127f;
			float first = ActorReplay.ReadQuaternionComponent(stream, version);
			float second = ActorReplay.ReadQuaternionComponent(stream, version);
			float third = ActorReplay.ReadQuaternionComponent(stream, version);
			// The omitted component is recomputed from x²+y²+z²+w² = 1, and the sign bit restores
			// its sign. Example: stored 0.5, 0.5, 0.5 give sqrt(1 − 0.75) = 0.5.
			float dropped = UnityEngine.Mathf.Sqrt(1f - (first * first + second * second + third * third));
			if ((transformBits & ActorReplay.TransformBits.NegativeQuaternionComponent) == ActorReplay.TransformBits.NegativeQuaternionComponent)
			{
				dropped = -dropped;
			}
			UnityEngine.Quaternion rotation = UnityEngine.Quaternion.identity;
			// The stored components are in x, y, z, w order with the dropped one skipped, so they
			// are placed back around the rebuilt value.
			switch (transformBits & ActorReplay.TransformBits.DropQuaternionMask)
			{
			case ActorReplay.TransformBits.DropQuaternionX:
				rotation = new UnityEngine.Quaternion(dropped, first, second, third);
				break;
			case ActorReplay.TransformBits.DropQuaternionY:
				rotation = new UnityEngine.Quaternion(first, dropped, second, third);
				break;
			case ActorReplay.TransformBits.DropQuaternionZ:
				rotation = new UnityEngine.Quaternion(first, second, dropped, third);
				break;
			case ActorReplay.TransformBits.DropQuaternionW:
				rotation = new UnityEngine.Quaternion(first, second, third, dropped);
				break;
			}
			bool fakey = (transformBits & ActorReplay.TransformBits.Fakey) == ActorReplay.TransformBits.Fakey;
			list.Add(new ReplayTransformData(lastPosition, rotation, turnCommit, fakey, lastTimestamp));
		}
		return list;
	}

	/// <summary>
	/// Serializes replayData in the order LoadReplayData reads it. Identity comes from the secure
	/// profile when one exists and professional is false. A professional replay, or an instant
	/// replay with no profile, uses the defaults with the name "Professional"; any other case
	/// returns null.
	/// </summary>
	public byte[] ConvertReplayData(bool professional = false, bool instantReplay = false)
	{
		int countryId = 25;
		int skier = 0;
		string userId = GlobalOptions.instance.anonymousAccountName;
		string userName = "Professional";
		if (BaseGame.instance != null && BaseGame.MySecureProfileData != null && !professional)
		{
			countryId = (int)BaseGame.MySecureProfileData.countryId;
			skier = ((!BaseGame.MySecureProfileData.isSkier) ? 0 : 1);
			userId = BaseGame.MyUserId;
			userName = BaseGame.MyUserName;
		}
		else if (!professional && !instantReplay)
		{
			GeneratedPlugin.DebugLogError("Could not convert replay data; no profile provided or no game.");
			return null;
		}
		// Skins come from the currently equipped items, not from the recording.
		System.Collections.Generic.List<int> skinIdsFromItems = CharacterManager.GetSkinIdsFromItems(EquipmentManager.GetEquippedItems(), skier != 0);
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream);
		binaryWriter.Write(ActorReplay.replayVersion);
		if (ActorReplay.replayVersion >= 11)
		{
			// Flushing moves the version into memoryStream before the BZip2 stream is layered on
			// top; later writes go through the compressor.
			binaryWriter.Flush();
			ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream baseOutputStream = new ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream(memoryStream);
			binaryWriter = new System.IO.BinaryWriter(baseOutputStream);
		}
		// The count is the string's char Length, which the loader passes to ReadChars.
		binaryWriter.Write(userName.Length);
		binaryWriter.Write(userName.ToCharArray());
		if (ActorReplay.replayVersion >= 4)
		{
			binaryWriter.Write(userId.Length);
			binaryWriter.Write(userId.ToCharArray());
		}
		if (ActorReplay.replayVersion < 6)
		{
			binaryWriter.Write(0);
		}
		binaryWriter.Write(countryId);
		binaryWriter.Write(skier);
		binaryWriter.Write(skinIdsFromItems.Count);
		for (int i = 0; i < skinIdsFromItems.Count; i++)
		{
			binaryWriter.Write(skinIdsFromItems[i]);
		}
		// The counts must precede the lists, because LoadReplayData reads all four before any list
		// data.
		binaryWriter.Write(this.replayData.transforms.Count);
		binaryWriter.Write(this.replayData.states.Count);
		binaryWriter.Write(this.replayData.tricks.Count);
		binaryWriter.Write(this.replayData.trickEntries.Count);
		if (ActorReplay.replayVersion < 7)
		{
			for (int j = 0; j < this.replayData.transforms.Count; j++)
			{
				binaryWriter.Write(this.replayData.transforms[j].position.x);
				binaryWriter.Write(this.replayData.transforms[j].position.y);
				binaryWriter.Write(this.replayData.transforms[j].position.z);
				binaryWriter.Write(this.replayData.transforms[j].rotation.x);
				binaryWriter.Write(this.replayData.transforms[j].rotation.y);
				binaryWriter.Write(this.replayData.transforms[j].rotation.z);
				binaryWriter.Write(this.replayData.transforms[j].rotation.w);
				binaryWriter.Write(this.replayData.transforms[j].turnCommit);
				binaryWriter.Write((byte)((!this.replayData.transforms[j].fakey) ? 0 : 1));
				binaryWriter.Write(this.replayData.transforms[j].timestamp);
			}
		}
		else
		{
			ActorReplay.WriteCompressedTransforms(binaryWriter, this.replayData.transforms, ActorReplay.replayVersion);
		}
		for (int k = 0; k < this.replayData.states.Count; k++)
		{
			binaryWriter.Write((char)this.replayData.states[k].locoState);
			binaryWriter.Write(this.replayData.states[k].timestamp);
		}
		for (int l = 0; l < this.replayData.tricks.Count; l++)
		{
			binaryWriter.Write((char)this.replayData.tricks[l].trickType);
			binaryWriter.Write(this.replayData.tricks[l].timestamp);
		}
		for (int m = 0; m < this.replayData.trickEntries.Count; m++)
		{
			binaryWriter.Write(this.replayData.trickEntries[m].trickID);
			binaryWriter.Write(this.replayData.trickEntries[m].timestamp);
			binaryWriter.Write((int)this.replayData.trickEntries[m].success);
			binaryWriter.Write(this.replayData.trickEntries[m].rotation);
		}
		// Closing the outer writer finishes the compressed stream so its last data reaches
		// memoryStream; MemoryStream.ToArray still works after the stream is closed.
		binaryWriter.Close();
		return memoryStream.ToArray();
	}

	/// <summary>
	/// Timestamps and positions are delta-encoded against the values a reader will reconstruct, not
	/// the originals, so rounding error does not build up over frames. A full value is written when
	/// a delta's error exceeds its limit, and always for frame 0.
	/// </summary>
	private static void WriteCompressedTransforms(System.IO.BinaryWriter stream, System.Collections.Generic.List<ReplayTransformData> transforms, int version)
	{
		int timestampKeyframes = 0;
		int positionKeyframes = 0;
		float lastTimestamp = 0f;
		UnityEngine.Vector3 lastPosition = UnityEngine.Vector3.zero;
		for (int i = 0; i < transforms.Count; i++)
		{
			ReplayTransformData replayTransformData = transforms[i];
			float timeDelta = replayTransformData.timestamp - lastTimestamp;
			// Example: a 0.05 gap gives round(38.25) = 38, which decodes to 0.04967, an error of
			// 0.00033 below 0.01, so a delta byte is used. Negative gaps or gaps over about 0.333
			// clamp and usually exceed the limit, which forces a keyframe.
			byte timeByte = (byte)UnityEngine.Mathf.Clamp(UnityEngine.Mathf.RoundToInt(timeDelta * 765f), 0, 255);
			float encodedTimestamp = (float)timeByte * 0.0013071896f + lastTimestamp;
			float timeError = UnityEngine.Mathf.Abs(replayTransformData.timestamp - encodedTimestamp);
			ActorReplay.TransformBits timestampBits = ActorReplay.TransformBits.DiffFrameTimestamp;
			if (timeError > ActorReplay.MinTimeResolution || i == 0)
			{
				timestampBits = ActorReplay.TransformBits.KeyFrameTimestamp;
				timestampKeyframes++;
			}
			float dx = replayTransformData.position.x - lastPosition.x;
			float dy = replayTransformData.position.y - lastPosition.y;
			float dz = replayTransformData.position.z - lastPosition.z;
			// Example: dx = 0.3 gives round(15.24) = 15, which decodes to 0.2953, a squared error
			// of about 0.00002. That is under 0.000625, so deltas are kept if the other axes also
			// fit.
			sbyte dxByte = (sbyte)UnityEngine.Mathf.Clamp(UnityEngine.Mathf.RoundToInt(dx * 50.8f), -128, 127);
			sbyte dyByte = (sbyte)UnityEngine.Mathf.Clamp(UnityEngine.Mathf.RoundToInt(dy * 50.8f), -128, 127);
			sbyte dzByte = (sbyte)UnityEngine.Mathf.Clamp(UnityEngine.Mathf.RoundToInt(dz * 50.8f), -128, 127);
			float encodedX = (float)dxByte * 0.01968504f + lastPosition.x;
			float encodedY = (float)dyByte * 0.01968504f + lastPosition.y;
			float encodedZ = (float)dzByte * 0.01968504f + lastPosition.z;
			float errorX = encodedX - replayTransformData.position.x;
			float errorY = encodedY - replayTransformData.position.y;
			float errorZ = encodedZ - replayTransformData.position.z;
			float positionError = errorX * errorX + errorY * errorY + errorZ * errorZ;
			ActorReplay.TransformBits positionBits = ActorReplay.TransformBits.DiffFramePosition;
			// This compares squared distance, so the limit corresponds to a position error of
			// 0.025.
			if (positionError > 0.00062500004f || i == 0)
			{
				positionBits = ActorReplay.TransformBits.KeyFramePosition;
				positionKeyframes++;
			}
			sbyte turnByte = (sbyte)UnityEngine.Mathf.Clamp(UnityEngine.Mathf.RoundToInt(replayTransformData.turnCommit * 127f), -128, 127);
			float x = replayTransformData.rotation.x;
			float y = replayTransformData.rotation.y;
			float z = replayTransformData.rotation.z;
			float w = replayTransformData.rotation.w;
			// Smallest-three encoding drops the component with the largest magnitude and keeps
			// only its sign. For a unit quaternion the other three are then at most about 0.707 in
			// magnitude, which the reduced float layout of WriteQuaternionComponent relies on.
			float largest = UnityEngine.Mathf.Max(new float[]
			{
				UnityEngine.Mathf.Abs(x),
				UnityEngine.Mathf.Abs(y),
				UnityEngine.Mathf.Abs(z),
				UnityEngine.Mathf.Abs(w)
			});
			ActorReplay.TransformBits dropBits = ActorReplay.TransformBits.DropQuaternionW;
			float droppedValue = w;
			// On ties, x wins over y and y over z; w is dropped only if none of them matches.
			if (UnityEngine.Mathf.Abs(x) == largest)
			{
				dropBits = ActorReplay.TransformBits.DropQuaternionX;
				droppedValue = x;
			}
			else if (UnityEngine.Mathf.Abs(y) == largest)
			{
				dropBits = ActorReplay.TransformBits.DropQuaternionY;
				droppedValue = y;
			}
			else if (UnityEngine.Mathf.Abs(z) == largest)
			{
				dropBits = ActorReplay.TransformBits.DropQuaternionZ;
				droppedValue = z;
			}
			ActorReplay.TransformBits signBits = (droppedValue < 0f) ? ActorReplay.TransformBits.NegativeQuaternionComponent : ActorReplay.TransformBits.PositiveQuaternionComponent;
			ActorReplay.TransformBits fakeyBits = (!replayTransformData.fakey) ? ActorReplay.TransformBits.NotFakey : ActorReplay.TransformBits.Fakey;
			byte value = (byte)(timestampBits | positionBits | dropBits | signBits | fakeyBits);
			stream.Write(value);
			if (timestampBits == ActorReplay.TransformBits.KeyFrameTimestamp)
			{
				stream.Write(replayTransformData.timestamp);
				// A keyframe resets the delta base to the exact value, while a delta frame uses
				// the decoded value, mirroring ReadCompressedTransforms.
				lastTimestamp = replayTransformData.timestamp;
			}
			else
			{
				stream.Write(timeByte);
				lastTimestamp = encodedTimestamp;
			}
			if (positionBits == ActorReplay.TransformBits.KeyFramePosition)
			{
				stream.Write(replayTransformData.position.x);
				stream.Write(replayTransformData.position.y);
				stream.Write(replayTransformData.position.z);
				lastPosition = replayTransformData.position;
			}
			else
			{
				stream.Write(dxByte);
				stream.Write(dyByte);
				stream.Write(dzByte);
				lastPosition = new UnityEngine.Vector3(encodedX, encodedY, encodedZ);
			}
			stream.Write(turnByte);
			// The remaining components are written in x, y, z, w order with the dropped one
			// skipped, the order ReadCompressedTransforms restores.
			if (dropBits != ActorReplay.TransformBits.DropQuaternionX)
			{
				ActorReplay.WriteQuaternionComponent(stream, x, version);
			}
			if (dropBits != ActorReplay.TransformBits.DropQuaternionY)
			{
				ActorReplay.WriteQuaternionComponent(stream, y, version);
			}
			if (dropBits != ActorReplay.TransformBits.DropQuaternionZ)
			{
				ActorReplay.WriteQuaternionComponent(stream, z, version);
			}
			if (dropBits != ActorReplay.TransformBits.DropQuaternionW)
			{
				ActorReplay.WriteQuaternionComponent(stream, w, version);
			}
		}
		GeneratedPlugin.DebugLog(string.Concat(new object[]
		{
			"Created replay: Frames: ",
			transforms.Count,
			" TimestampKeyframes: ",
			timestampKeyframes,
			" PositionKeyframes: ",
			positionKeyframes
		}));
	}

	/// <summary>
	/// Writes a full float before version 8. Otherwise the first byte holds the sign bit and the
	/// low 7 bits of the exponent, and the second holds the top 8 of the 23 mantissa bits; version
	/// 8 adds a third byte with the next 8 bits. Magnitudes below 1 have a biased exponent of at
	/// most 126, so the dropped exponent bit is zero for them.
	/// </summary>
	private static void WriteQuaternionComponent(System.IO.BinaryWriter stream, float rotation, int version)
	{
		if (version < 8)
		{
			stream.Write(rotation);
		}
		else
		{
			uint bits = System.BitConverter.ToUInt32(System.BitConverter.GetBytes(rotation), 0);
			uint sign = bits >> 31 & 1u;
			uint exponent = bits >> 23 & 255u;
			// Mantissa bits are truncated, not rounded, so the stored magnitude is never larger
			// than the input's.
			uint mantissa = bits & 8388607u;
			byte value = (byte)(sign << 7 | (exponent & 127u));
			byte value2 = (byte)(mantissa >> 15);
			stream.Write(value);
			stream.Write(value2);
			if (version < 9)
			{
				byte value3 = (byte)(mantissa >> 7);
				stream.Write(value3);
			}
		}
	}

	/// <summary>
	/// Reverses WriteQuaternionComponent for the same version, with the exponent's top bit and the
	/// unstored mantissa bits left zero. Example: 0.5 has exponent 126 and mantissa 0, so bytes 126
	/// and 0 read back as exactly 0.5.
	/// </summary>
	private static float ReadQuaternionComponent(System.IO.BinaryReader stream, int version)
	{
		if (version < 8)
		{
			return stream.ReadSingle();
		}
		byte first = stream.ReadByte();
		byte second = stream.ReadByte();
		uint sign = (uint)(first >> 7);
		uint exponent = (uint)(first & 127);
		uint mantissa = (uint)(second << 15);
		if (version < 9)
		{
			byte third = stream.ReadByte();
			mantissa |= (uint)(third << 7);
		}
		uint value = sign << 31 | exponent << 23 | mantissa;
		return System.BitConverter.ToSingle(System.BitConverter.GetBytes(value), 0);
	}

	public void LateUpdate()
	{
		if (this.replayerNameObject != null && UnityEngine.Camera.main != null)
		{
		}
	}

	public void MakeReplayName()
	{
	}
}
