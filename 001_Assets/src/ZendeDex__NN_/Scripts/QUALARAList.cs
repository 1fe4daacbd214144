/*
 * Keeps a scrollable, clipped row or column of pooled elements inside a box-collider viewport,
 * moving a child "ListParent" object and letting a QUALARAMultiBounds on it track each element's
 * bounds. Drag events set a dragging state that Update turns into per-frame motion: direct
 * tracking while dragging, then velocity with drag and spring forces, or spring snapping to a page
 * when isPaged is set. After each move the bounds are updated and RefreshItems hides or shows
 * elements whose bounds leave or enter the clip rectangle, keeping visibleObjects parallel to the
 * bounds list. Init must run before elements are added, and the page methods treat each element as
 * one page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*******
 * class QUALARAList
 * input prompt that represents a bounds-checked list of user interface elements
 * *****/

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(QUALARADepthSpacer))]
[ExecuteInEditMode]
[AddComponentMenu("")]
public class QUALARAList : QUALARAInputBase
{
    /// <summary>
    /// Created lazily through the boundsObject property, so reading boundsObject before Init builds
    /// the ListParent child at once.
    /// </summary>
    public QUALARAMultiBounds _boundsObject;
	
	public QUALARAMultiBounds boundsObject
	{
		get
		{
			if(_boundsObject == null)
			{
				CreateListParent();
			}
			
			return _boundsObject;
		}
	}

    /// <summary>
    /// Referenced GameObject prefabs; nothing in this class reads them.
    /// </summary>
    [RequireType(typeof(GameObject))]
    public AssetManagerRef[] PreviewElements = new AssetManagerRef[0];

    public QUALARAListDirection scrollDirection;
    public float width = 5f;
    public float height = 5f;
    public bool allowClipping = true;
    /// <summary>
    /// When true, releasing a drag snaps to an element (page) instead of coasting, and the edge
    /// spring is replaced by the page spring.
    /// </summary>
    public bool isPaged = false;

    /// <summary>
    /// Number of frames in the running average used for scrollVel while dragging.
    /// </summary>
    protected int SmoothingFrames = 5;
    protected float scrollVel = 0f;
    protected float linearDrag = 1f;
    protected float invLinearDrag = 10f;
    /// <summary>
    /// Damping of 2·√k for a unit-mass spring is critical damping, so with k = 200 this is about
    /// 28.3 and edge and page snaps settle without oscillating.
    /// </summary>
    protected float springDampening = 2 * Mathf.Sqrt(springForce);
    protected const float springForce = 200f;
    public float snappingThresh = 0.01f;
    public QUALARAListElementAlign elementAlign;
    /// <summary>
    /// Captured at drag start as the negated pending page snap, so pageDragOffset counts any snap
    /// still in progress as part of the drag.
    /// </summary>
    protected float initialPageDragOffset = 0;
    /// <summary>
    /// Distance the list has moved along the scroll axis during the current drag; its sign picks
    /// the page direction in FindSnapTarget.
    /// </summary>
    protected float pageDragOffset = 0;
    /// <summary>
    /// Distance still to travel to the target page; the page spring in UpdateScrolling drives it
    /// toward zero.
    /// </summary>
    protected float pageSnapOffset = 0;
    /// <summary>
    /// Fraction of the current page's extents (half-size) a drag must exceed to turn the page, so
    /// 0.4 means 20% of the page's full size.
    /// </summary>
    protected float pageSnapPct = 0.4f;
    internal int pageIndex = 0;
    protected float pageTurnVelThreshold = 10;
    public event System.Action<int> QUALARAListPageChanged;
    public event System.Action QUALARAListElementsModified;

    protected bool dragging = false;
    protected bool isScrollable = true;
    protected Vector2 lastMouseLoc = new Vector2(0f, 0f);
    protected Vector2 initialMouseLoc = new Vector2(0f, 0f);
    protected Vector3 initialElementPosition = new Vector3(0f, 0f, 0f);
    protected Vector3 initialListPosition = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// One flag per bounds object recording whether it was last shown, so RefreshItems only calls
    /// Hide or Show when the state changes.
    /// </summary>
    private List<bool> visibleObjects = new List<bool>();

    public QUALARACallback scrollCallback;
    public GameObject listParent; // this is used to position and maintain the bounds
    internal bool isInitialized = false;
    /// <summary>
    /// Unit vector of the scroll axis, paired with dimension (0 for x, 1 for y) to index Vector3
    /// and Vector2 components.
    /// </summary>
    private Vector3 dimensionVector = new Vector3(1, 0, 0);
    private int dimension = 0;

    /// <summary>
    /// Multiplies the viewport size by the x and y scale; the collider and clip rect are not
    /// resized until UpdateColliderSize runs.
    /// </summary>
    public void ApplyScale(Vector3 scale)
    {
    	float newWidth = width * scale.x;
    	float newHeight = height * scale.y;
    	
    	if(width != newWidth)
    	{
    		width = newWidth;
    	}
    	
    	if(height != newHeight)
    	{
    		height = newHeight;
    	}
    }
    
    /// <summary>
    /// Runs once per spawn because isInitialized is cleared by OnDespawn; it resets motion state,
    /// ensures a hidden BoxCollider, picks the drag axis, then empties ListParent so a
    /// JsonListInitializer on the same object can rebuild the elements.
    /// </summary>
    protected virtual void Init()
    {
        if (isInitialized) { return; }
        // Reset happens before the flag is set so a re-spawned list starts at page 0 with no
        // leftover velocity.
        ResetDefaultValues();
        isInitialized = true;

        if (boxCollider == null)
        {
            boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
            if (boxCollider == null)
                boxCollider = (BoxCollider)gameObject.AddComponent(typeof(BoxCollider));
        }

        boxCollider.hideFlags = HideFlags.HideInInspector;

        // Cleared before children are destroyed so RefreshItems rebuilds the flags from the new
        // element set.
        visibleObjects.Clear();
        UpdateColliderSize();
        // Anything other than Horizontal is treated as vertical, selecting the y axis.
        if (scrollDirection == QUALARAListDirection.Horizontal)
        {
            inputFlags = QUALARAInputFlags.DraggableHorizontal;
            dimension = 0;
            dimensionVector = new Vector3(1, 0, 0);
        }
        else
        {
            inputFlags = QUALARAInputFlags.DraggableVertical;
            dimension = 1;
            dimensionVector = new Vector3(0, 1, 0);
        }

        CreateListParent();
        boundsObject.allowClipping = allowClipping;
        // Children are destroyed after the clipping flag is copied, and before the initializer
        // runs, so only freshly created elements remain.
        DestroyChildren();

        // this is ugly, but I think it's reasonable in this context to have this coupling.
        JsonListInitializer initializer = (JsonListInitializer)GetComponent<JsonListInitializer>();
        if (initializer != null)
        {
            initializer.CreateList();
        }
    }
    
    /// <summary>
    /// Removes every child of ListParent immediately, one index 0 at a time until none remain, then
    /// returns ListParent to its start position and empties the bounds list.
    /// </summary>
    public void DestroyChildren()
    {
        if(listParent != null)
        {
            while (listParent.transform.childCount > 0)
            {
                if(!Application.isEditor)
                {
                    GeneratedPlugin.DebugLogWarning((object)"list destroying preview elements - this should only happen in editor");
                }
                // DestroyImmediate with true also permits destroying assets; immediate destruction
                // lowers childCount right away, which the loop condition needs.
                DestroyImmediate(listParent.transform.GetChild(0).gameObject, true);
            }

            ResetListParent();
            boundsObject.Clear();
        }
    }

    /// <summary>
    /// Restores the scroll physics and page state to their initial values, overwriting the public
    /// snappingThresh as well.
    /// </summary>
    private void ResetDefaultValues()
    {
        scrollVel = 0;
        linearDrag = 1f;
        invLinearDrag = 10f;
        springDampening = 2 * Mathf.Sqrt(springForce);
        snappingThresh = 0.01f;

        initialPageDragOffset = 0;
        pageDragOffset = 0;
        pageSnapOffset = 0;

        pageIndex = 0;
        pageSnapPct = 0.4f;
        pageTurnVelThreshold = 10;
    }

    public int GetPage()
    {
        return pageIndex;
    }

    /// <summary>
    /// Every element counts as one page, so the page count is the number of bounds objects.
    /// </summary>
    public int GetNumPages()
    {
        return boundsObject.boundsObjects.Count;
    }

    public void SetPage(int idx)
    {
        SetPage(idx, false);
    }

    /// <summary>
    /// Clamps the index to the element range and does nothing if it equals the current page;
    /// otherwise it either starts a spring scroll or moves instantly, then records the page and
    /// raises the page event.
    /// </summary>
    public void SetPage(int idx, bool scrollToPage)
    {
        idx = Mathf.Clamp(idx, 0, boundsObject.GetNumObjects() - 1);

        if (idx != pageIndex)
        {
            scrollVel = 0;
            pageSnapOffset = 0;

            if (scrollToPage)
            {
                // Both calls measure from the old pageIndex, so they must run before pageIndex is
                // reassigned below.
                ScrollToPage(idx);
            }
            else
            {
                JumpToPage(idx);
            }

            pageIndex = idx;
            OnPageChanged(pageIndex);
        }
    }

    /// <summary>
    /// Only sets the remaining distance; UpdateScrolling moves the list there over the following
    /// frames.
    /// </summary>
    private void ScrollToPage(int page)
    {
        pageSnapOffset = GetOffsetToPage(page);
    }

    /// <summary>
    /// Moves the list the whole offset in one step along the scroll axis, leaving the other
    /// coordinates as they are.
    /// </summary>
    private void JumpToPage(int page)
    {
        if (scrollDirection == QUALARAListDirection.Horizontal)
        {
            listParent.transform.position = new Vector3(listParent.transform.position.x + GetOffsetToPage(page), listParent.transform.position.y, listParent.transform.position.z);
        }
        else
        {
            listParent.transform.position = new Vector3(listParent.transform.position.x, listParent.transform.position.y + GetOffsetToPage(page), listParent.transform.position.z);
        }
    }

    /// <summary>
    /// Distance to move the list so that the target page sits where elementAlign wants it, measured
    /// from the current page. The current page's misalignment comes first, then each step between
    /// adjacent pages adds half of each page's size, assuming pages abut. Example: going from page
    /// 0 (extents 2) to page 1 (extents 3) with Center align and page 0 already centered gives 0 −
    /// (2 + 3) = −5.
    /// </summary>
    private float GetOffsetToPage(int page)
    {
        float retOffset = 0;
        Vector3 curPageExtents = boundsObject.GetExtentsForObject(pageIndex);
        Vector3 curPageCenter = boundsObject.GetCenterForObject(pageIndex);
        float forcedOffset = 0;
        // forcedOffset is how far the current page's left edge, center or right edge is from the
        // viewport's matching point along the scroll axis.
        switch (elementAlign)
        {
            case QUALARAListElementAlign.Left:
                float thisLeft = curPageCenter[dimension] - curPageExtents[dimension];
                float listLeft = collider.bounds.center[dimension] - collider.bounds.extents[dimension];
                forcedOffset = listLeft - thisLeft;
                break;
            case QUALARAListElementAlign.Center:
                float thisCenter = curPageCenter[dimension];
                float listCenter = collider.bounds.center[dimension];
                forcedOffset = listCenter - thisCenter;
                break;
            case QUALARAListElementAlign.Right:
                float thisRight = curPageCenter[dimension] + curPageExtents[dimension];
                float listRight = collider.bounds.center[dimension] + collider.bounds.extents[dimension];
                forcedOffset = listRight - thisRight;
                break;
        }

        // Moving forward shifts the list toward the negative axis, so distances are subtracted;
        // moving back adds them. When page equals pageIndex the result stays 0.
        if (pageIndex < page)
        {
            retOffset = forcedOffset;
            for (int i = pageIndex; i < page; ++i)
            {
                retOffset -= boundsObject.GetExtentsForObject(i)[dimension] + boundsObject.GetExtentsForObject(i + 1)[dimension];
            }
        }
        else if (pageIndex > page)
        {
            retOffset = forcedOffset;
            for (int i = page; i < pageIndex; ++i)
            {
                retOffset += boundsObject.GetExtentsForObject(i)[dimension] + boundsObject.GetExtentsForObject(i + 1)[dimension];
            }
        }

        return retOffset;
    }

    /// <summary>
    /// When enabling, the bounds flag is set before the new rect is pushed; when disabling, the
    /// empty rect is pushed before the flag is cleared, so allowClipping on the bounds object is
    /// true whenever SetClipRect runs here.
    /// </summary>
    public void SetClippingEnabled(bool enabled)
    {
        if (allowClipping != enabled)
        {
            allowClipping = enabled;
            if (enabled) { boundsObject.allowClipping = true; }
            UpdateClipRect();
            if (!enabled) { boundsObject.allowClipping = false; }
        }
    }

    public bool GetClippingEnabled()
    {
        return allowClipping;
    }

    // returns the number of children elements
    public int GetDynamicLength()
    {
        return boundsObject.GetNumObjects();
    }

    // returns a specific element
    public PoolRef GetDynamicElement(int index)
    {
        return boundsObject.boundsObjects[index].obj;
    }

    /// <summary>
    /// Init is a no-op after the first call, so adding elements is safe at any time after spawn;
    /// the bool tells the bounds object the stacking axis.
    /// </summary>
    public virtual void AddListElement(PoolRef newListElement)
    {
        Init();
        boundsObject.AddBoundsObject(newListElement, scrollDirection == QUALARAListDirection.Vertical);

        OnElementsModified();
    }

	// this is for mobile lists
    public virtual PoolRef RemoveChildAt(int index)
    {
        PoolRef retVal = GetDynamicElement(index);
        if (scrollDirection == QUALARAListDirection.Horizontal && pageIndex != 0 && index <= pageIndex)
        {
            listParent.transform.position += new Vector3(boundsObject.boundsObjects[pageIndex].extents.x * 2f, 0, 0);
            pageIndex--;
            OnPageChanged(pageIndex);
        }

        boundsObject.RemoveBoundsObjectAt(index, scrollDirection == QUALARAListDirection.Vertical);
        // visibleObjects may be shorter than the bounds list until RefreshItems runs, hence the
        // guard.
        if (index < visibleObjects.Count)
            visibleObjects.RemoveAt(index);

        // reset the list position to it starts at the top if the elements can't fill the list space anymore
        if (scrollDirection == QUALARAListDirection.Vertical)
        {
            // Once the remaining elements fit inside the viewport there is nothing to scroll, so
            // the list returns to the start position stored by ResetListParent and motion stops.
            if (boundsObject.bounds.size.y <= collider.bounds.size.y)
            {
                listParent.transform.position = initialListPosition;
                boundsObject.Update();
                scrollVel = 0;
                RefreshItems();
            }
        }
        else
        {
            if (boundsObject.bounds.size.x <= collider.bounds.size.x)
            {
                listParent.transform.position = initialListPosition;
                boundsObject.Update();
                scrollVel = 0;
                RefreshItems();
            }
        }

        OnElementsModified();
        return retVal;
    }

    /// <summary>
    /// Looks up the element's index and removes it there; an element not in the list logs an error
    /// and changes nothing.
    /// </summary>
    public void RemoveChild(PoolRef obj)
    {
        int objIndex = boundsObject.FindObjectIndex(obj);
        if (objIndex == -1)
        {
            GeneratedPlugin.DebugLogError((object)"Failed to remove list element because it cannot be found.");
            return;
        }

        RemoveChildAt(objIndex);
    }

    /// <summary>
    /// Places the content so that 0 aligns its lower edge on the axis with the viewport's lower
    /// edge and 1 aligns the upper edges. Example: content 10 wide, view 4, percentage 0.5 moves
    /// the content's left edge 3 units past the view's left, leaving 3 units hanging over each
    /// side. Nothing happens if the content fits.
    /// </summary>
    public void ScrollTo(float percentage)
    {
        float elementsSize = boundsObject.bounds.extents[dimension] * 2f;
        float elementsLeft = boundsObject.bounds.center[dimension] - boundsObject.bounds.extents[dimension];

        float viewWidth = collider.bounds.extents[dimension] * 2f;
        float viewLeft = collider.bounds.center[dimension] - collider.bounds.extents[dimension];

        // Content that fits the viewport is never repositioned here.
        if (elementsSize > viewWidth)
        {
            Vector3 listPos = listParent.transform.position;
            listParent.transform.position = listPos + ((viewLeft - elementsLeft) + percentage * (viewWidth - elementsSize)) * dimensionVector;

            boundsObject.Update();
            scrollVel = 0;
            RefreshItems();
        }
    }

    // scroll aside from drag event,
    // also bound checking scroll
    public void ScrollAmount(float scroll)
    {
        float elementsRight = boundsObject.bounds.center[dimension] + boundsObject.bounds.extents[dimension];
        float elementsLeft = boundsObject.bounds.center[dimension] - boundsObject.bounds.extents[dimension];
        float viewRight = collider.bounds.center[dimension] + collider.bounds.extents[dimension];
        float viewLeft = collider.bounds.center[dimension] - collider.bounds.extents[dimension];
        if (elementsRight - elementsLeft > viewRight - viewLeft)
        {
            if (viewRight < elementsRight && scroll > 0)
            {
                scroll = Mathf.Min(scroll, elementsRight - viewRight);
                Vector3 listPos = listParent.transform.position;
                listParent.transform.position = listPos - scroll * dimensionVector;

                boundsObject.Update();
            }
            else if (viewLeft > elementsLeft && scroll < 0)
            {
                scroll = Mathf.Max(scroll, elementsLeft - viewLeft);
                Vector3 listPos = listParent.transform.position;
                listParent.transform.position = listPos - scroll * dimensionVector;

                boundsObject.Update();
            }
        }
    }

    /// <summary>
    /// Drag start records the pointer and list position in world space that UpdateScrolling
    /// measures from; drag end picks a page target when paged. The base handler always runs
    /// afterwards.
    /// </summary>
    public override bool DoEvent(QUALARAEvent ev)
    {
        switch (ev)
        {
            case QUALARAEvent.DragBegin:
                lastMouseLoc = QUALARASystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
                initialMouseLoc = QUALARASystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
                initialElementPosition = listParent.transform.position;
                initialPageDragOffset = -pageSnapOffset;
                dragging = true;
                break;
            case QUALARAEvent.DragEnd:
                if(isPaged)
                {
                    // reset snap target
                    FindSnapTarget();
                }
                dragging = false;
                break;

            case QUALARAEvent.ScrollDown:
            case QUALARAEvent.ScrollUp:
                if(isScrollable)
                {
                    // The wheel axis value is multiplied by 5 to turn it into world units of
                    // scroll.
                    ScrollAmount(InputEx.GetAxis("Mouse ScrollWheel") * 5.0f);
                }
                break;
        }
        return base.DoEvent(ev);
    }

    /// <summary>
    /// Decides after a drag whether to stay on the current page or move one or more pages back or
    /// forward. A drag beyond 40% of the page's extents, or a release speed over
    /// pageTurnVelThreshold in the same direction, turns the page; otherwise the list springs back
    /// by the drag distance. Example: extents 2 gives a 0.8 threshold, so a 1.0 drag turns the
    /// page.
    /// </summary>
    private void FindSnapTarget()
    {
        if (pageIndex >= boundsObject.boundsObjects.Count)
        {
            GeneratedPlugin.DebugLog((object)("Horizontal scrolling QUALARAList error with pageIndex: " + pageIndex + " with extents count: " + boundsObject.boundsObjects.Count));
            return;
        }
        Vector3 curPageExtents = boundsObject.GetExtentsForObject(pageIndex);

        float pageClampOffset = curPageExtents[dimension] * pageSnapPct;

        // Default target undoes the drag so the list returns to the current page.
        pageSnapOffset = -pageDragOffset;
        // A positive drag moves the list toward the positive axis, revealing earlier pages.
        if (pageDragOffset > 0)
        {
            if (pageDragOffset > pageClampOffset || scrollVel > pageTurnVelThreshold)
            {
                if (pageIndex > 0)
                {
                    int prevPageIdx = pageIndex - 1;

                    // see if we should extend the jump
                    switch (elementAlign)
                    {
                        case QUALARAListElementAlign.Left:
                            float thisLeft = collider.bounds.center[dimension] - collider.bounds.extents[dimension];
                            for (int i = prevPageIdx; i >= 0; --i)
                            {
                                Vector3 otherExtents = boundsObject.GetExtentsForObject(i);
                                Vector3 otherCenter = boundsObject.GetCenterForObject(i);
                                float left = otherCenter[dimension] - otherExtents[dimension];
                                if (left < thisLeft)
                                {
                                    prevPageIdx = i;
                                    break;
                                }
                            }
                            break;
                        case QUALARAListElementAlign.Center:
                            float thisCenter = collider.bounds.center[dimension];
                            for (int i = prevPageIdx; i >= 0; --i)
                            {
                                Vector3 otherCenter = boundsObject.GetCenterForObject(i);
                                float center = otherCenter[dimension];
                                if (center < thisCenter)
                                {
                                    prevPageIdx = i;
                                    break;
                                }
                            }
                            break;
                        case QUALARAListElementAlign.Right:

                            break;
                    }

                    // Offset is computed while pageIndex still names the old page, which
                    // GetOffsetToPage uses as its origin.
                    ScrollToPage(prevPageIdx);
                    pageIndex = prevPageIdx;
                    OnPageChanged(pageIndex);
                }
            }
        }
        else if (pageDragOffset < 0)
        {
            if (pageDragOffset < -pageClampOffset || scrollVel < -pageTurnVelThreshold)
            {
                if (pageIndex < boundsObject.GetNumObjects() - 1)
                {
                    int nextPageIdx = pageIndex + 1;
                    // Forward search mirrors the backward one with right edges or centers above
                    // the viewport's matching point; it stops short of the last index, and if
                    // nothing qualifies the adjacent page remains the target.
                    switch (elementAlign)
                    {
                        case QUALARAListElementAlign.Left:

                            break;
                        case QUALARAListElementAlign.Center:
                            float thisCenter = collider.bounds.center[dimension];
                            for (int i = nextPageIdx; i < boundsObject.GetNumObjects() - 1; ++i)
                            {
                                Vector3 otherCenter = boundsObject.GetCenterForObject(i);
                                float center = otherCenter[dimension];
                                if (center > thisCenter)
                                {
                                    nextPageIdx = i;
                                    break;
                                }
                            }
                            break;
                        case QUALARAListElementAlign.Right:
                            float thisRight = collider.bounds.center[dimension] + collider.bounds.extents[dimension];
                            for (int i = nextPageIdx; i < boundsObject.GetNumObjects() - 1; ++i)
                            {
                                Vector3 otherExtents = boundsObject.GetExtentsForObject(i);
                                Vector3 otherCenter = boundsObject.GetCenterForObject(i);
                                float right = otherCenter[dimension] + otherExtents[dimension];
                                if (right > thisRight)
                                {
                                    nextPageIdx = i;
                                    break;
                                }
                            }
                            break;
                    }

                    ScrollToPage(nextPageIdx);
                    pageIndex = nextPageIdx;
                    OnPageChanged(pageIndex);
                }
            }
        }

        // Velocity is cleared so the page spring starts from rest.
        scrollVel = 0;
    }

    /*
     * intended use is for paging list
     */
    public virtual void PrepareListClean(PoolRef selectedListElement, bool disregardBounds = false)
    {
        boundsObject.Update();
        if (selectedListElement.gameObject != null && boundsObject.GetNumObjects() > 0)
        {
            int idx = boundsObject.boundsObjects.FindIndex(s => s.obj.gameObject == selectedListElement.gameObject);
            Bounds bnds = QUALARAMultiBounds.GetBoundsFromObject(boundsObject.boundsObjects[idx].obj);

            if (isPaged)
            {
                // we are only turning pages with a horizontal paged bounds
                SetPage(idx);
                OnPageChanged(idx);
            }
            else
            {
                float elementsTop = bnds.center[dimension] + bnds.extents[dimension];
                float elementsBottom = bnds.center[dimension] - bnds.extents[dimension];

                float viewTop = collider.bounds.center[dimension] + collider.bounds.extents[dimension];
                float viewBottom = collider.bounds.center[dimension] - collider.bounds.extents[dimension];

                if (elementsBottom < viewBottom || disregardBounds)
                {
                    // this element is below the visible view, scroll up a bit
                    Vector3 listPos = listParent.transform.position;
                    listParent.transform.position = listPos + dimensionVector * (viewBottom - elementsBottom);
                }
                else if (elementsTop > viewTop || disregardBounds)
                {
                    // this element is above the visible view, scroll down a bit
                    Vector3 listPos = listParent.transform.position;
                    listParent.transform.position = listPos + dimensionVector * (viewTop - elementsTop);
                }
            }
        }
        boundsObject.Update();
    }

    /// <summary>
    /// Horizontal-only positioning: moves the list left by the center spacing of the first two
    /// elements times the selected index plus half the first element's width, assuming evenly
    /// spaced elements, then, if all content fits the view, shifts it by the difference between the
    /// collider's center x and the content's center x.
    /// </summary>
    public void PrepareList(PoolRef selectedListElement)
    {
        boundsObject.Update();
        float viewLeft = boxCollider.center.x - boxCollider.size.x / 2f;
        float viewRight = boxCollider.center.x + boxCollider.size.x / 2f;
        float viewSize = viewRight - viewLeft;
        if (selectedListElement.gameObject != null && boundsObject.GetNumObjects() > 1)
        {
            int selectedElementIndex = boundsObject.boundsObjects.FindIndex(s => s.obj.gameObject == selectedListElement.gameObject);
            // Distance between the first two element centers is used as the spacing for every
            // element.
            float itemMargin = boundsObject.GetCenterForObject(1).x - boundsObject.GetCenterForObject(0).x;
            float itemWidth = boundsObject.GetExtentsForObject(0).x;
            listParent.transform.position -= Vector3.right * (itemMargin * selectedElementIndex + itemWidth);
            boundsObject.Update();
        }

        float elementsLeft = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
        float elementsRight = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
        float elementsSize = elementsRight - elementsLeft;
        if (elementsSize <= viewSize)
        {
            listParent.transform.position += Vector3.right * (boxCollider.center.x - boundsObject.bounds.center.x);
        }
    }
    
    /*
     * creates the listParent if it doesn't already exist
     */
    public virtual void CreateListParent()
    {
        // Keyed on the bounds component rather than listParent, so a ListParent is only built when
        // no bounds object exists.
        if(_boundsObject == null)
        {
            listParent = new GameObject();
            listParent.transform.parent = transform;

            listParent.name = "ListParent";
            
            ResetListParent();
            
            _boundsObject = (QUALARAMultiBounds) listParent.AddComponent(typeof(QUALARAMultiBounds));
            QUALARADepthCustom depthCustom = (QUALARADepthCustom)listParent.AddComponent(typeof(QUALARADepthCustom));

            depthCustom.depthReference = transform;
        }
    }

    // resets the listparent's position to default state based on list scroll direction
    // maintains the current rotation and ignores the scale
    public virtual void ResetListParent()
    {
        listParent.transform.localScale = Vector3.one;
        
        if(scrollDirection == QUALARAListDirection.Vertical)
        {
            listParent.transform.position = collider.bounds.center + new Vector3(0f, collider.bounds.extents.y, 0f);
        }
        else
        {
            listParent.transform.position = collider.bounds.center - new Vector3(collider.bounds.extents.x, 0f, 0f);
        }

        listParent.transform.position = new Vector3(listParent.transform.position.x, listParent.transform.position.y, transform.position.z + 0.005f);
        listParent.transform.localRotation = Quaternion.identity;
        
        initialListPosition = listParent.transform.position;
    }

    /// <summary>
    /// Empties the bounds list and resets motion state but does not destroy the element objects;
    /// ListParent is created if missing or moved back to its start.
    /// </summary>
    public virtual void Clear()
    {
        if (listParent == null)
        {
            CreateListParent();
        }
        else
        {
            ResetListParent();
        }
        _boundsObject.Clear();

        visibleObjects.Clear();
        ResetDefaultValues();
    }

    /// <summary>
    /// The collider has zero depth, and the clip rect is refreshed to match the new size.
    /// </summary>
    public void UpdateColliderSize()
    {
        if (boxCollider != null)
        {
            boxCollider.size = new Vector3(width, height, 0);
            UpdateClipRect();
        }
    }

    /// <summary>
    /// Edit-mode updates return at once, so scrolling and visibility culling only run while
    /// playing.
    /// </summary>
    public virtual void Update()
    {
        if(!Application.isPlaying)
        {
            return;
        }
        
        if(isScrollable)
        {
            UpdateScrolling();
        }

        RefreshItems();
    }

    /// <summary>
    /// Syncs visibleObjects with the bounds list, appending a flag seeded from each new element's
    /// isValid and trimming surplus, then tests each element's box against the clip rect and
    /// toggles only those whose state changed.
    /// </summary>
    public virtual void RefreshItems(bool recalculateEachBounds = false)
    {
        if (recalculateEachBounds)
            boundsObject.RefreshBounds(scrollDirection == QUALARAListDirection.Vertical);

        boundsObject.Update();
        UpdateClipRect();
        // toggle visibility
        Rect clipRect = GetClipRect();

        for (int i = visibleObjects.Count; i < boundsObject.GetNumObjects(); ++i)
        {
            visibleObjects.Add(boundsObject.boundsObjects[i].obj.isValid);
        }

        int numObjects = boundsObject.GetNumObjects();
        while (numObjects < visibleObjects.Count)
        {
            visibleObjects.RemoveAt(numObjects);
        }

        for (int i = 0; i < boundsObject.GetNumObjects(); ++i)
        {
            Vector3 c = boundsObject.GetCenterForObject(i);
            Vector3 e = boundsObject.GetExtentsForObject(i);

            float left = c.x - e.x;
            float right = c.x + e.x;
            float top = c.y + e.y;
            float bottom = c.y - e.y;

            // Separating-axis test on world x and y: an element is hidden only if it lies entirely
            // outside one side of the clip rect.
            bool objIsHidden = right < clipRect.xMin || left > clipRect.xMax || top < clipRect.yMin || bottom > clipRect.yMax;

            if (objIsHidden)
            {
                if (visibleObjects[i])
                {
                    boundsObject.HideBoundsObject(i);
                    visibleObjects[i] = false;
                }
            }
            else
            {
                if (!visibleObjects[i])
                {
                    boundsObject.ShowBoundsObject(i);
                    visibleObjects[i] = true;
                }
            }
        }
    }

    // updates the scroll velocity if scrolling, or snapping
    protected void UpdateScrolling()
    {
        Vector2 boundsTopRight = new Vector2(boundsObject.bounds.center.x + boundsObject.bounds.extents.x, boundsObject.bounds.center.y + boundsObject.bounds.extents.y);
        Vector2 boundsBottomLeft = new Vector2(boundsObject.bounds.center.x - boundsObject.bounds.extents.x, boundsObject.bounds.center.y - boundsObject.bounds.extents.y);
        Vector2 viewTopRight = new Vector2(collider.bounds.center.x + collider.bounds.extents.x, collider.bounds.center.y + collider.bounds.extents.y);
        Vector2 viewBottomLeft = new Vector2(collider.bounds.center.x - collider.bounds.extents.x, collider.bounds.center.y - collider.bounds.extents.y);

        Vector2 boundsDiff = boundsTopRight - boundsBottomLeft;
        Vector2 viewDiff = viewTopRight - viewBottomLeft;

        Vector2 dimVect = dimension == 0 ? new Vector2(1, 0) : new Vector2(0, 1);

        if (boundsDiff[dimension] > viewDiff[dimension])
        {
            if (dragging)
            {
                Vector2 currentMouseLoc = QUALARASystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
                // The list follows the pointer's total movement since drag start, so dragging does
                // not accumulate rounding from per-frame deltas.
                float currentMouseOffset = currentMouseLoc[dimension] - initialMouseLoc[dimension];

                listParent.transform.position = initialElementPosition + (Vector3)(dimVect * currentMouseOffset);
                boundsObject.Update();

                // Recomputed after the move because the edge checks below must see the dragged
                // position.
                boundsTopRight = (Vector2)boundsObject.bounds.center + dimVect * boundsObject.bounds.extents[dimension];
                boundsBottomLeft = (Vector2)boundsObject.bounds.center - dimVect * boundsObject.bounds.extents[dimension];

                // if we aren't stopping at specific increments
                if (!isPaged)
                {
                    // if the list is too high, push it down so the top of the list matches the top of the view container
                    if (boundsTopRight[dimension] < viewTopRight[dimension])
                    {
                        float overhang = viewTopRight[dimension] - boundsTopRight[dimension];
                        // Rubber-band edge: Mathf.Lerp clamps its factor to 0..1, so for overhangs
                        // of 1 or more the value is the square root of the overhang; the list is
                        // then moved so its edge lands at the adjusted position.
                        float adjustedOverhang = viewTopRight[dimension] - Mathf.Lerp(overhang, Mathf.Sqrt(overhang), overhang);
                        listParent.transform.position += (Vector3)(dimVect * (adjustedOverhang - boundsTopRight[dimension]));
                    }
                    // if the list is too low, push it up so the bottom of the list matches the bottom of the view container
                    else if (boundsBottomLeft[dimension] > viewBottomLeft[dimension])
                    {
                        float overhang = boundsBottomLeft[dimension] - viewBottomLeft[dimension];
                        float adjustedOverhang = viewBottomLeft[dimension] + Mathf.Lerp(overhang, Mathf.Sqrt(overhang), overhang);
                        listParent.transform.position += (Vector3)(dimVect * (adjustedOverhang - boundsBottomLeft[dimension]));
                    }
                }

                // Running average over SmoothingFrames frames. Example: previous velocity 0 and an
                // instant speed of 10 give (10 + 0·4) / 5 = 2.
                scrollVel = ((currentMouseLoc[dimension] - lastMouseLoc[dimension]) / QUALARASystem.UIDeltaTime + scrollVel * (SmoothingFrames - 1)) / SmoothingFrames;
                lastMouseLoc = currentMouseLoc;

                // Includes any snap left over from before the drag, via initialPageDragOffset.
                pageDragOffset = initialPageDragOffset + listParent.transform.position[dimension] - initialElementPosition[dimension];
            }
            else
            {
                bool positionAdjusted = false;
                if (Mathf.Abs(scrollVel) > 0)
                {
                    if (scrollVel > 0)
                    {
                        // Drag combines a term proportional to speed and one inversely
                        // proportional to it; clamping at zero keeps the velocity from changing
                        // sign. Example: v = 10, dt = 0.1 gives 10 − 1 − 0.1 = 8.9.
                        scrollVel = scrollVel - scrollVel * linearDrag * QUALARASystem.UIDeltaTime - 1 / scrollVel * QUALARASystem.UIDeltaTime * invLinearDrag;
                        scrollVel = Mathf.Max(0, scrollVel);
                    }
                    else
                    {
                        scrollVel = scrollVel - scrollVel * linearDrag * QUALARASystem.UIDeltaTime - 1 / scrollVel * QUALARASystem.UIDeltaTime * invLinearDrag;
                        scrollVel = Mathf.Min(0, scrollVel);
                    }
                }

                if (!isPaged)
                {
                    // edge detection to snap top or bottom of list back to bounds
                    if (boundsTopRight[dimension] < viewTopRight[dimension])
                    {
                        // Damped spring pulling the list edge back to the viewport edge; once
                        // within snappingThresh while moving the right way, the remaining gap is
                        // closed in one step and velocity cleared.
                        scrollVel += springForce * (viewTopRight[dimension] - boundsTopRight[dimension]) * QUALARASystem.UIDeltaTime - scrollVel * springDampening * QUALARASystem.UIDeltaTime;
                        if (scrollVel > 0 && viewTopRight[dimension] - boundsTopRight[dimension] < snappingThresh)
                        {
                            listParent.transform.position += (Vector3)(dimVect * (viewTopRight[dimension] - boundsTopRight[dimension]));
                            positionAdjusted = true;
                            scrollVel = 0;
                        }
                    }
                    else if (boundsBottomLeft[dimension] > viewBottomLeft[dimension])
                    {
                        scrollVel += springForce * (viewBottomLeft[dimension] - boundsBottomLeft[dimension]) * QUALARASystem.UIDeltaTime - scrollVel * springDampening * QUALARASystem.UIDeltaTime;
                        if (scrollVel < 0 && boundsBottomLeft[dimension] - viewBottomLeft[dimension] < snappingThresh)
                        {
                            listParent.transform.position += (Vector3)(dimVect * (viewBottomLeft[dimension] - boundsBottomLeft[dimension]));
                            positionAdjusted = true;
                            scrollVel = 0;
                        }
                    }
                }
                else
                {
                    // Page spring: velocity is driven by the remaining snap distance, and that
                    // distance shrinks by the same amount the list moves below, so the two stay in
                    // step until within snappingThresh.
                    scrollVel += springForce * pageSnapOffset * QUALARASystem.UIDeltaTime - scrollVel * springDampening * QUALARASystem.UIDeltaTime;
                    pageSnapOffset -= scrollVel * QUALARASystem.UIDeltaTime;
                    if (Mathf.Abs(pageSnapOffset) < snappingThresh)
                    {
                        pageSnapOffset = 0;
                        listParent.transform.position += (Vector3)(dimVect * pageSnapOffset);
                        positionAdjusted = true;
                        scrollVel = 0;
                    }
                }

                // Direct placement and velocity motion are exclusive within a frame.
                if (!positionAdjusted)
                {
                    listParent.transform.position += (Vector3)(dimVect * scrollVel * QUALARASystem.UIDeltaTime);
                }
            }
        }

        // Invoked every playing frame whether or not the list moved.
        if (scrollCallback != null) { scrollCallback(); }
    }

    // updates view bounds
    protected void UpdateClipRect()
    {
        Rect clipRect = new Rect();

        if (allowClipping)
        {
            clipRect = GetClipRect();
        }

        boundsObject.SetClipRect(clipRect);
    }

    // returns the clip bounds of this list (in clip space)
    protected Rect GetClipRect()
    {
        float left = transform.position.x + boxCollider.center.x - boxCollider.size.x / 2f;
        float right = transform.position.x + boxCollider.center.x + boxCollider.size.x / 2f;
        float top = transform.position.y + boxCollider.center.y + boxCollider.size.y / 2f;
        float bottom = transform.position.y + boxCollider.center.y - boxCollider.size.y / 2f;

        return new Rect(left, bottom, right - left, top - bottom);
    }

    public override void OnSpawn()
    {
        Init();
    }

    /// <summary>
    /// Clearing the flag lets the next OnSpawn run Init again.
    /// </summary>
    public override void OnDespawn()
    {
        isInitialized = false;
        Clear();
    }

    public virtual void OnPageChanged(int pageIndex)
    {
        if (QUALARAListPageChanged != null)
        {
            QUALARAListPageChanged(pageIndex);
        }
    }

    public virtual void OnElementsModified()
    {
        if (QUALARAListElementsModified != null)
        {
            QUALARAListElementsModified();
        }
    }
}
