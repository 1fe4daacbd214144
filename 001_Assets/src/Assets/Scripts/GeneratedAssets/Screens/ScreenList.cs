/*
 * Screen with a title, a list and a back button. A static element type set through SetListType is
 * shared by every instance and used to spawn list entries.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenList : PoolScreen
{
	public QUALARAText title;
	public QUALARAList list;
	public QUALARAButton button_back;
	
	private static JsonToMonoEntry element;

	
	public ScreenList()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}
	
	#region PoolScreen Overrides
	
	public override void OnScreenSpawn()
	{
		
	}
	
	public override void OnDespawn()
	{

	}

	/// <summary>
	/// SetListType must be called before AddListItem, which uses the stored element directly.
	/// </summary>
	public static void SetListType(ManagedEntryRef listType)
	{
		element = listType.Get<JsonToMonoEntry>();
	}
	
	private void AddListItem()
	{
		list.AddListElement(element.SpawnOrStubPrefab());
	}
	#endregion
}
