/*
 * Spawns one pooled filled pill for the list's current page and an empty pill for every other
 * page, then lays them out in a horizontal row centred on an x taken from the list position and
 * pillOffset. It subscribes to the list's page-changed and elements-modified events in OnEnable
 * and unsubscribes in OnDisable. Each event despawns all pills and rebuilds the row rather than
 * updating it in place. Spawning and despawning run only in play mode, while hooking up events and
 * forcing paging also run in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 0618

[ExecuteInEditMode]
[AddComponentMenu("")]
[RequireComponent(typeof(QUALARAList))]
public class QUALARAListPagePills : MonoBehaviour
{    
    public QUALARAList _list;      // this must be instantiated in Editor Mode, also
    private QUALARAList list
    {
        get
        {
            // Lazily fills the serialized field from the required sibling component, so the events
            // can be hooked even when nothing was assigned.
            if(_list == null)
            {
                _list = this.GetComponent<QUALARAList>();
            }
            return _list;
        }
    }
    
    public Vector2 pillOffset = Vector2.zero;
    public bool usePillOffsetAsAbsolutePos = false; // not relative to list pos
    
    [RequireType(typeof(GameObject))]
    public AssetManagerRef pillFilledPrefab = "";
    [RequireType(typeof(GameObject))]
    public AssetManagerRef pillEmptyPrefab = "";
    public float pillSpacing = 0;
    private PoolRef filledPill = new PoolRef();
    private List<PoolRef> emptyPills = new List<PoolRef>();
    
    public bool pillsAreButtons = false;
    
    public void OnEnable()
    {
        list.QUALARAListPageChanged += OnPageChanged;
        list.QUALARAListElementsModified += OnElementsModified;
        
        // Pills are counted per page, so a non-paged list is switched to paged instead of being
        // left without pills.
        if(!list.isPaged)
        {
            GeneratedPlugin.DebugLogWarning("page pills only work for paged list - setting to page" + this.name);
            list.isPaged = true;
        }
        
        if(Application.isPlaying)
        {
            RecreatePagePills();
        }
    }
    
    public void OnDisable()
    {
        list.QUALARAListPageChanged -= OnPageChanged;
        list.QUALARAListElementsModified -= OnElementsModified;
        
        if(Application.isPlaying)
        {
            DestroyPagePills();
        }
    }
    
    public void OnPageChanged(int pageIndex)
    {
        RecreatePagePills();
    }
    
    public void OnElementsModified()
    {
        RecreatePagePills();
    }

    public void RecreatePagePills()
    {
        DestroyPagePills();
        CreatePagePills();        
    }
    
    private void CreatePagePills()
    {         
        // A filled pill that is still spawned makes this a no-op, so RecreatePagePills must
        // despawn first.
        if(!list.isInitialized || filledPill.gameObject != null )
            return;
        
        if(pillEmptyPrefab.name == string.Empty || pillFilledPrefab.name == string.Empty)
            return;
        
        // One pill is made per entry returned by GetNumObjects, so that count is the page count
        // here.
        if( list.boundsObject.boundsObjects != null &&
           list.boundsObject.GetNumObjects() > 0 )
        {
            // startPos supplies y and z for every pill; the x set here is overwritten by the
            // layout pass below.
            Vector3 startPos = list.transform.position;
            if(usePillOffsetAsAbsolutePos)
            {
                startPos.x= pillOffset.x;
                startPos.y = pillOffset.y;
            }
            else
            {
                startPos.x += pillOffset.x;
                startPos.y += pillOffset.y;
            }
            
            for(int i = 0; i < list.boundsObject.GetNumObjects(); i++)
            {
                if(i == list.pageIndex)
                {
                    if(pillFilledPrefab != string.Empty)
                        filledPill = PoolObject.Spawn(pillFilledPrefab, startPos, Quaternion.identity);
                }
                else
                {
                    if(pillEmptyPrefab != string.Empty)
                    {
                        PoolRef newPill = PoolObject.Spawn(pillEmptyPrefab, startPos, Quaternion.identity);
                        emptyPills.Add(newPill);
                        
                        if(pillsAreButtons)
                        {
                            QUALARAPagePillObject pillObj = newPill.GetPoolObject<QUALARAPagePillObject>();
                            // Each lambda captures its own copy of the index; capturing i would
                            // give every callback the loop's final value. Only empty pills get a
                            // callback, so the current page's pill is not clickable.
                            int localI = i; // for closure
                            pillObj.button.clickCallback = () => {
                                list.SetPage(localI);
                            };
                        }
                    }
                }
            }
            
            int numPills = list.boundsObject.GetNumObjects();
            // The filled pill's image width is used for every slot.
            float pillWidth = filledPill.gameObject.GetComponent<QUALARAImage>().width;
            float totalSpacing = (numPills-1) * pillSpacing;
            if(totalSpacing < 0)
                totalSpacing = 0;
            float totalWidth = pillWidth * numPills + (totalSpacing);
            // Example: 3 pills of width 20 with spacing 10 give totalSpacing 20, totalWidth 80 and
            // spread about 26.67. Centres land at −30, −3.33 and 23.33 relative to the row's
            // centre x.
            float spread = totalWidth / numPills;
            
            // position of pill is centered
            
            float posX = pillOffset.x;
            if(!usePillOffsetAsAbsolutePos)
            {
                posX = list.transform.position.x + pillOffset.x;
            }
            posX -= (totalWidth * .5f);
            posX += (pillWidth * .5f);
             
            // Empty pills were added in page order with the current page skipped, so this separate
            // counter walks them in the same order.
            int emptyPillIndex = 0;
            for(int i = 0; i < list.boundsObject.GetNumObjects(); i++)
            {
                Vector3 pos;
                if(i == list.pageIndex)
                {
                    pos = filledPill.transform.position;
                    pos.x = posX;
                    filledPill.transform.position = pos;
                }
                else
                {
                    pos = emptyPills[emptyPillIndex].transform.position;
                    pos.x = posX;
                    emptyPills[emptyPillIndex].transform.position = pos;
                    emptyPillIndex++;
                }
                posX += spread;
            }
        }
    }
    
    private void DestroyPagePills()
    {
        filledPill.Despawn();
        for(int i = 0; i < emptyPills.Count; i++)
        {
            emptyPills[i].Despawn();            
        }
        // Clearing keeps the next CreatePagePills from reusing references that have already been
        // despawned.
        emptyPills.Clear();
    }
    
    
}
