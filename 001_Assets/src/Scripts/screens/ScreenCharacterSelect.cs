/*
 * Character selection screen. On spawn, each male or female button is wired to record its index,
 * set static choice fields that outlive this instance, and move on to country selection.
 */
using UnityEngine;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenCharacterSelect : PoolScreen
{
	public QUALARAButton[] male;
	public QUALARAButton[] female;
	
	internal int baseMeshMale;
	internal int baseMeshFemale;
	
	internal static int default_item_type = 0;
	internal static int build_type = 0; //0 = male, 1 = female
	
	/// <summary>
	/// The depth is set in the constructor, so it is in place before the screen is spawned.
	/// </summary>
	public ScreenCharacterSelect()
	{
		depth = new Depth(Depth.DepthEnum.ScreenDepth);
	}

	public override void OnScreenSpawn()
	{
		for ( int i=0; i < female.Length; i++ )
		{
			// Each delegate must capture its own copy; capturing the loop variable would give
			// every button the same final index.
			int index = i; // must copy to guarantee closure
			female[i].clickCallback = delegate { femaleClicked(index); };
		}
		
		for ( int i=0; i < male.Length; i++ )
		{
			int index = i; // must copy to guarantee closure
			male[i].clickCallback = delegate { maleClicked(index); };
		}
		
		
	}
	
	/// <summary>
	/// Clearing the callbacks drops the delegates that capture this screen, so pooled buttons don't
	/// call back into it.
	/// </summary>
	public override void OnDespawn()
	{
		for ( int i=0; i < male.Length; i++ )
		{
			male[i].clickCallback = null;
		}
		for ( int i=0; i < female.Length; i++ )
		{
			female[i].clickCallback = null;
		}
	}
	
	void maleClicked( int i )
	{
		GeneratedPlugin.DebugLog("male clicked: " + i);
		baseMeshMale = i;
		// The item type is the index plus one, so choosing index 0 stores 1, distinct from the
		// initial 0.
		default_item_type = i + 1;
		build_type = 0;
		NextScreen();
	}

	void femaleClicked( int i )
	{
		baseMeshFemale = i;
		default_item_type = i + 1;
		build_type = 1;
		NextScreen();
	}
	
	void NextScreen()
	{
		ScreenStack.ChangeScreen<ScreenCountrySelect>( true, true );
	}
}
