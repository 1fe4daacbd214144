using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class QUALARAMultiBounds : MonoBehaviour
{
	public Bounds bounds;			// bounds that take pool object bounds into account
	public Bounds trueBounds;		// completely untouched bounds of a sprite

	private Vector3 lastPosition; 	// last position the transform was at
	private Vector3 lastScale = Vector3.one;
	private bool forceUpdate;		// forces an update with no regard to scale or position

	public List<BoundObject> boundsObjects = new List<BoundObject>(); // all objects that are being shown in this list

	[HideInInspector] public bool 	allowClipping = true;

	internal Rect clipRect;

	private bool init = false;
	protected void Init()
	{
		if( init == false ){
			init = true;
			bounds = new Bounds( this.transform.position, Vector3.zero );
			trueBounds = bounds;
			lastPosition = this.transform.position;
		}
	}

	public void SetClipRect( Rect rect )
	{
		// Children are updated only when the rect actually changes. With clipping off, the rect is
		// not stored either.
		if( allowClipping && rect != clipRect )
		{
			clipRect = rect;
			
			// for each pool object
			for( int i = 0; i < boundsObjects.Count; i++ )
			{
				SetClipRect( boundsObjects[i], clipRect );
			}
		}
	}


	public void SetClipRect( BoundObject bo, Rect rect )
	{
		if(allowClipping)
		{
			PoolObject obj = bo.obj.GetPoolObject<PoolObject>();
			if( obj != null )
			{
				// for each muibase
				for( int j = 0; j < obj.qualaraBases.Count; j++ )
				{
					obj.qualaraBases[j].SetClipRect( rect );
				}
			}
		}
	}

	// removes all objects that are present
	public void Clear()
	{
		// reset bounds
		bounds = new Bounds( this.transform.position, Vector3.zero );
		trueBounds = bounds;
		lastPosition = this.transform.position;

		// for each pool object
		for( int i = 0; i < boundsObjects.Count; i++ )
		{
			// The clip rect is emptied before the object goes back to the pool.
			SetClipRect( boundsObjects[i], new Rect() );
			boundsObjects[i].obj.Despawn();
		}

		// clear array
		boundsObjects.Clear();

		// remove from parentage
		while( transform.childCount > 0 ){
			// Always takes index 0, because clearing the parent removes the child from the list.
			// Every child is detached, including ones not tracked in boundsObjects.
			Transform ct = transform.GetChild(0);
			ct.parent = null;
		}
	}

	void Start()
	{
		Init();
	}

	public void RefreshBounds( bool isVertical )
	{
		// Clearing init makes Init rebuild both bounds as zero-size boxes at the transform
		// position, so the layout starts over from there.
		init = false;
		Init();
		
		// Init has just reset lastPosition, so the forced update shifts the bounds by zero and
		// only clears the flag.
		forceUpdate = true;
		for( int i = 0; i < boundsObjects.Count; i++ )
		{
			if( boundsObjects[i].obj.isValid )
			{
				PoolRef poolObj = boundsObjects[i].obj;
				
				
				Vector3 extents = poolObj.extents;
				Vector3 centerOffset = poolObj.centerOffset;
				
				PoolObject po = poolObj.GetPoolObject<PoolObject>();
				
				if( po != null && po.useDynamicBounds ) {
					po.GetDynamicBounds( out extents, out centerOffset );
				}

				Vector3 center = GetListObjectCenterPosition( extents, isVertical );	
				
				poolObj.transform.position = center - centerOffset;
				
				Bounds properObjectBounds = new Bounds( poolObj.transform.position + centerOffset, extents * 2 );
				
				boundsObjects[i].extents = properObjectBounds.extents;
				boundsObjects[i].localPosition = boundsObjects[i].obj.transform.localPosition;
				bounds.Encapsulate( properObjectBounds );
				trueBounds.Encapsulate( properObjectBounds );
			}
		}
	}

	private static Bounds GetBoundsFromColliderList( List<Collider> colliders, Vector3 PosOffset )
	{
		// Needs a non-empty list. The only callers check Count first.
		Bounds totalBounds = colliders[0].bounds;
		totalBounds.center += PosOffset;
		for( int i = 1; i < colliders.Count; i++ )
		{
			Bounds newBounds = colliders[i].bounds;
			newBounds.center += PosOffset;
			totalBounds.Encapsulate( newBounds );
		}
		return totalBounds;
	}

	private static Bounds GetBoundsFromSpriteBoundsList( List<QUALARABoundsBase> spriteBounds, Vector3 PosOffset )
	{
		Bounds totalBounds = spriteBounds[0].GetBounds();
		totalBounds.center += PosOffset;

		for( int i = 1; i < spriteBounds.Count; i++ )
		{
			Bounds newBounds = spriteBounds[i].GetBounds();
			newBounds.center += PosOffset;
			totalBounds.Encapsulate( newBounds );
		}

		return totalBounds;
	}

	public int GetNumObjects()
	{
		return boundsObjects.Count;
	}

	public Vector3 GetExtentsForObject( int idx )
	{
		return boundsObjects[idx].extents;
	}

	public Vector3 GetCenterForObject( int idx )
	{
		return boundsObjects[idx].localPosition + this.transform.position;
	}

	public static Bounds GetBoundsFromObject( PoolRef pr ) 
	{
		PoolObject po = pr.GetPoolObject<PoolObject>();
    	return GetBoundsFromPoolObject( po );
    }
	
	public static Bounds GetBoundsFromPoolObject( PoolObject po, bool quiet=true ) 
	{
		// calculate offset so center of object lines up with pool ref spawn position
		// since we are after the position independent bounds of the object we don't want
		// to know where this object will end up after getting spawned.
		Vector3 PosOffset = Vector3.zero;
		// Measures from the root so the result does not depend on where the object ends up after
		// spawning.
		if( po.root != null ) {
			PosOffset = po.transform.position - po.root.transform.position;
		}
		
		// go through the pool ref's hierarchy for bounds and colliders to calculate total bounds
		// NOTE: this isn't the most efficient since it could end up with many intermediate bounds stored in memory,
		//		perhaps we should have a custom function that deals with searching the hierarchy to make this more memory streamlined
		List<QUALARABoundsBase> spriteBounds = new List<QUALARABoundsBase>();
		List<Collider> colliders = new List<Collider>();
		
		Stack<Transform> stack = new Stack<Transform>();
		stack.Push( po.transform );
		while( stack.Count > 0 )
		{
			Transform tr = stack.Pop();
			// Colliders are collected only on transforms without a QUALARABoundsBase. Children are
			// searched in both cases.
			QUALARABoundsBase boundsChecker = tr.gameObject.GetComponent<QUALARABoundsBase>();
			if( boundsChecker != null ) {
				spriteBounds.Add( boundsChecker );
			}
			else
			{
				Collider coll = tr.gameObject.GetComponent<Collider>();
				if( coll != null ) {
					colliders.Add( coll );
				}
			}
			
			for( int i = 0; i < tr.childCount; i++ ){
				stack.Push( tr.GetChild( i ) );
			}
		}
		
		// quiet defaults to true, so the error is logged only when the caller passes false. When
		// nothing is found, a default zero-size Bounds is returned.
		if( colliders.Count == 0 && spriteBounds.Count == 0 && !quiet ) {
			GeneratedPlugin.DebugLogError( po.gameObject.name + " needs a collider" );
		}
		
		Bounds poBounds; 
		poBounds = new Bounds();
		
		if( spriteBounds.Count > 0 )	// sprite bounds are generally much better since they aren't affected by RotatedBoxColliders
		{
			poBounds = GetBoundsFromSpriteBoundsList( spriteBounds, PosOffset );
			if( colliders.Count > 0 ) {
				poBounds.Encapsulate( GetBoundsFromColliderList( colliders, PosOffset ) );
			}
		}
		else if( colliders.Count > 0 )
		{
			poBounds = GetBoundsFromColliderList( colliders, PosOffset );
		}
		
		return poBounds;
	}

	// do not call this always, AddToList should remember its position when adding/removing a new item
	// extents is the radius of the object
	public virtual void AddBoundsObject( PoolRef newObject, bool isVertical )
	{
		Vector3 extents = newObject.extents;
		Vector3 centerOffset = newObject.centerOffset;
		
		PoolObject po = newObject.GetPoolObject<PoolObject>();
		
		if( po != null && po.useDynamicBounds ) {
			po.GetDynamicBounds( out extents, out centerOffset );
		}

		Vector3 center = GetListObjectCenterPosition( extents, isVertical );

		// Objects are reparented and moved only when a PoolObject resolves. They are still added
		// to the list and the bounds either way.
		if( po != null )
		{
			newObject.transform.parent = this.transform;
			newObject.transform.position = center - centerOffset;
		}
		
		BoundObject newBoundObj = new BoundObject();
		newBoundObj.obj = newObject;
		// Stored as an offset from this transform's position. GetCenterForObject and
		// ShowBoundsObject add the position back.
		newBoundObj.localPosition = center - centerOffset - this.transform.position;
		newBoundObj.extents = extents;
		
		boundsObjects.Add( newBoundObj );
		
		Bounds objectBounds = new Bounds( center, extents * 2 );
		trueBounds.Encapsulate( objectBounds );

		bounds.Encapsulate( objectBounds );
		SetClipRect( newBoundObj, clipRect );
		// Catches up with any move or scale change the bounds have not seen yet.
		Update();
	}


	public void HideBoundsObject( int idx )
	{
		SetClipRect( boundsObjects[idx], new Rect() );
		boundsObjects[idx].obj.Despawn();
	}

	public void ShowBoundsObject( int idx )
	{
		// Respawns only after a despawn has removed the GameObject. Respawn returns a new
		// reference, which replaces the one stored in the entry.
		if( boundsObjects[idx].obj.gameObject == null )
		{
			boundsObjects[idx].obj = boundsObjects[idx].obj.Respawn();
			boundsObjects[idx].obj.transform.position = this.transform.position + boundsObjects[idx].localPosition;
			boundsObjects[idx].obj.transform.transform.parent = transform;
			
			SetClipRect( boundsObjects[idx], clipRect );
		}
	}


	/// <summary>
	/// Get the center position of the next object in line in the list.
	/// Should be called before the object is actually added.
	/// </summary>
	/// <returns>The list object center position.</returns>
	/// <param name="extents">Extents.</param>
	/// <param name="isVertical">If set to <c>true</c> is vertical.</param>
	protected virtual Vector3 GetListObjectCenterPosition( Vector3 extents, bool isVertical ){
		
		Init();
		
		Vector3 objectExtends = trueBounds.extents;
		Vector3 objectCenter = trueBounds.center;
		
		Vector3 newCenter;
		// if we are vertical add another object to the bottom.
		if( isVertical ){
			// The next object sits just past the edge of trueBounds, downward for vertical lists
			// and rightward otherwise. Example: trueBounds centered at y 0 with extents.y 2, new
			// extents.y 1 and lossyScale.y 1 give a new center at y -3.
			newCenter = objectCenter - new Vector3( 0, 1.0f, 0 ) * ( extents.y + objectExtends.y ) / transform.lossyScale.y;
		}
		else {
			newCenter = objectCenter + new Vector3( 1.0f, 0, 0 ) * ( extents.x + objectExtends.x ) / transform.lossyScale.x;
		}
		
		// next center is the location of the center of the new object
		return newCenter;
	}


	public int FindObjectIndex( PoolRef obj )
	{
		GameObject go = obj.gameObject;
		if( go == null ) {
			return -1;
		}
		
		for( int i = 0; i < boundsObjects.Count; i++ ){
			if( boundsObjects[i].obj.gameObject == go ) {
				return i;
			}
		}
		return -1;
	}

	// refreshes the bounds
	public virtual void RemoveBoundsObjectAt( int index, bool isVertical )
	{
		if( index < 0 || index >= GetNumObjects() ) {
			GeneratedPlugin.DebugLogError( "Attempt to remove bad bounds object." );
			return;
		}

		// Apply any pending move or scale first, so the stored positions and GetCenterForObject
		// agree with the current transform before the bounds are rebuilt.
		Update();
		
		BoundObject boundObj = boundsObjects[index];
		boundsObjects.RemoveAt( index );
		
		SetClipRect( boundObj, new Rect() );
		boundObj.obj.Despawn();
		
		// recalculate the bounds, we could do this during the loop and erase the side we were
		// on, but for now lets recauclate
		bounds = new Bounds( this.transform.position, Vector3.zero );
		
		// add all objects up until the removed one into the new bounds
		for( int i = 0; i < index; i++ ){
			bounds.Encapsulate( new Bounds( GetCenterForObject( i ) + boundsObjects[i].obj.centerOffset, boundsObjects[i].extents * 2 ) );
		}
		
		// end of the line trueBounds is now absolutely the same as bounds
		trueBounds = bounds;
		
		// add everything that came after
		List<BoundObject> newList = boundsObjects.GetRange( index, boundsObjects.Count - index );
		// The trailing entries are taken out and added again through AddBoundsObject, which gives
		// them new positions, new extents and a new clip rect.
		boundsObjects.RemoveRange( index, boundsObjects.Count - index );
		
		for( int i = 0; i < newList.Count; i++ ){
			AddBoundsObject( newList[i].obj, isVertical );
		}
	}
	
	private void UpdateScaledBounds()
	{
		// scale the bounds
		Vector3 tScale = transform.lossyScale;
		// This is the ratio between the current scale and the previous one, and lastScale starts
		// at one. Example: a scale going from 1 to 2 doubles the extents and every distance from
		// the transform.
		Vector3 scaleFactor = new Vector3( tScale.x / lastScale.x, tScale.y / lastScale.y, tScale.z / lastScale.z );
		lastScale = tScale;
		bounds.extents = Vector3.Scale( bounds.extents, scaleFactor );
		trueBounds.extents = Vector3.Scale( trueBounds.extents, scaleFactor );
		
		// move the center of the bounds depending on the difference from the transform position
		Vector3 t = bounds.center - transform.position;
		t = Vector3.Scale( t, scaleFactor );
		bounds.center = transform.position + t;
		
		t = trueBounds.center - transform.position;
		t = Vector3.Scale( t, scaleFactor );
		trueBounds.center = transform.position + t;

		// perhaps this should be using an event that is broadcasted from OnSetScale in QUALARABase
		for( int i = 0; i < boundsObjects.Count; i++ )
		{
			boundsObjects[i].localPosition = Vector3.Scale( boundsObjects[i].localPosition, scaleFactor );
			boundsObjects[i].extents = Vector3.Scale( boundsObjects[i].extents, scaleFactor );
		}
	}
	
	public void Update()
	{
		// do not update if to just do a the check.
		if( lastPosition != transform.position || forceUpdate ) {
			bounds.center += transform.position - lastPosition;
			trueBounds.center += transform.position - lastPosition;
			lastPosition = transform.position;
			forceUpdate = false;
		}

		if( lastScale != transform.lossyScale ){
			UpdateScaledBounds();
		}
	}


	private void OnDrawGizmos()
	{
		Vector3 c = bounds.center;
		Vector3 e = bounds.extents;
		// Only the x/y rectangle is drawn, at the z of the center.
		Gizmos.DrawLine( c + new Vector3( e.x, e.y, 0f ),  c + new Vector3( -e.x, e.y, 0f ) );
		Gizmos.DrawLine( c + new Vector3( e.x, -e.y, 0f ), c + new Vector3( -e.x, -e.y, 0f ) );
		
		Gizmos.DrawLine( c + new Vector3( e.x, -e.y, 0f ), c + new Vector3( e.x, e.y, 0f ) );
		Gizmos.DrawLine( c + new Vector3( -e.x, -e.y, 0f ), c + new Vector3( -e.x, e.y, 0f ) );
	}
}
