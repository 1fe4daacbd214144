/// <summary>
/// A pooled list row with one labeled button. The static helpers pack the prefab name, label and
/// click callback into DebugMenuOneButtonSpawnParams. SpawnOrStubPrefab returns a stub reference
/// when a pool for the prefab already exists and spawns immediately otherwise. On spawn the row
/// reads the label and callback back out of its spawn data. On despawn it drops every click
/// handler, so a reused row does not fire an earlier callback.
/// </summary>
public class DebugMenuOneButtonElement : PoolObject
{
	private const string commonDebugMenuOneButtonElement = "DebugMenuOneButtonElement";

	public QUALARAText text;

	public QUALARAButton button;

	/// <summary>
	/// Casts the stored spawn data; data of another type makes the getter throw.
	/// </summary>
	public DebugMenuOneButtonSpawnInterface data
	{
		get
		{
			return (DebugMenuOneButtonSpawnInterface)this._data;
		}
		set
		{
			this._data = value;
		}
	}

	public static string GetPrefabName()
	{
		string text = (string)GlobalOptions.instance.defaultDebugMenuOneButtonElement;
		if (string.IsNullOrEmpty(text))
		{
			text = "DebugMenuOneButtonElement";
		}
		return text;
	}

	public static PoolRef SpawnPrefab(string buttonName, QUALARACallback callback)
	{
		DebugMenuOneButtonSpawnParams debugMenuOneButtonSpawnParams = new DebugMenuOneButtonSpawnParams(DebugMenuOneButtonElement.GetPrefabName(), buttonName, callback);
		return Pool.instance.Spawn<DebugMenuOneButtonElement>(debugMenuOneButtonSpawnParams, false);
	}

	public static PoolRef StubPrefab(string buttonName, QUALARACallback callback)
	{
		DebugMenuOneButtonSpawnParams pspInterface = new DebugMenuOneButtonSpawnParams(DebugMenuOneButtonElement.GetPrefabName(), buttonName, callback);
		// A reference that holds only the spawn parameters, with no object.
		return new PoolRef(pspInterface, null, 0);
	}

	public static PoolRef SpawnOrStubPrefab(string buttonName, QUALARACallback callback)
	{
		if (Pool.instance.PoolExists(DebugMenuOneButtonElement.GetPrefabName()))
		{
			return DebugMenuOneButtonElement.StubPrefab(buttonName, callback);
		}
		return DebugMenuOneButtonElement.SpawnPrefab(buttonName, callback);
	}

	public override void OnSpawn()
	{
		// A missing text component or label leaves the text as it is; the same holds for the
		// button and callback below.
		if (this.text != null && this.data.buttonName != null)
		{
			this.text.SetUnlocalizedText(this.data.buttonName, false);
		}
		if (this.button != null && this.data.callback != null)
		{
			this.button.clickCallback += this.data.callback;
		}
	}

	public override void OnDespawn()
	{
		// OnSpawn adds with +=, so without this reset a pooled row would fire its previous
		// callback as well as the new one.
		this.button.clickCallback = null;
		base.OnDespawn();
	}
}
