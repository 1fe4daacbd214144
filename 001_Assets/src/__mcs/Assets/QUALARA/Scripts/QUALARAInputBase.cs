/*
 * Base for clickable or draggable UI elements, holding their input flags, sound references and
 * click effect. DoEvent first calls AnchorChanged, then plays the click sound and effect on Click
 * or the mouse-over sound on NewMouseOver, in both cases only when isDisabled is false. Subclasses
 * can override isDisabled, DoEvent and PlayClickEffect, and call SetSoundEvents to take sounds and
 * effect from a button style. Compare orders elements by world z.
 */
using UnityEngine;

[AddComponentMenu("")]
public class QUALARAInputBase : QUALARABase
{
	
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef onClickSoundEvent = 0;
	[RequireType(typeof(AssetManagerRef))]
	public AssetManagerRef onClickEffect = "";
	
	[RequireType(typeof(PoolSoundEntry))]
	public ManagedEntryRef onMouseOverSoundEvent = 0;
	
	
	[System.FlagsAttribute]
	public enum QUALARAInputFlags
	{
	    Clickable = 1,
	    DraggableVertical = 2,
	    DraggableHorizontal = 4
	}
	/// <summary>
	/// Flags combine bitwise: a value of 6 is draggable both ways but not clickable.
	/// </summary>
	public QUALARAInputFlags inputFlags = QUALARAInputFlags.Clickable;
	
	public bool isClickable()
	{
		return (inputFlags & QUALARAInputFlags.Clickable) != 0;
	}

	public bool isDraggableVertical()
	{
		return (inputFlags & QUALARAInputFlags.DraggableVertical) != 0;
	}

	public bool isDraggableHorizontal()
	{
		return (inputFlags & QUALARAInputFlags.DraggableHorizontal) != 0;
	}	

	public virtual bool isDisabled()
	{
		return false;
	}
	
	public virtual bool DoEvent(QUALARAEvent ev)
	{
		AnchorChanged();
		
		switch(ev)
		{
		case QUALARAEvent.Click:
			if (!isDisabled()) {
				QUALARAInputBase.PlayUISoundEvent(onClickSoundEvent);
							
				PlayClickEffect();
			}
			break;
		case QUALARAEvent.NewMouseOver:
			if (!isDisabled()) {
				QUALARAInputBase.PlayUISoundEvent(onMouseOverSoundEvent);
			}
			break;
		}
		
		// Always false here, whatever the event.
		return false;
		
	}
	
	/// <summary>
	/// Returns 1 when this element's world z is greater, -1 when smaller and 0 when equal.
	/// </summary>
	public int Compare(QUALARAInputBase otherElem)
	{
		float thisValue = transform.position.z;
		float otherValue = otherElem.transform.position.z;
		if(thisValue == otherValue) {
			return 0;
		}
		else if(thisValue > otherValue)
			return 1;	
		else	
			return -1;
	}
	
	public static void PlayUISoundEvent(ManagedEntryRefStruct soundRef)
	{
		// A reference of 0 means no sound, so nothing is spawned.
		if(soundRef == 0)
			return;
		
		PoolSoundEntry sound = soundRef.Get<PoolSoundEntry>();
		if (sound != null) {
			PoolSound.Spawn("PoolSound", Vector3.zero, Quaternion.identity, null, sound, SoundGroupType.SFX);
		}
	}	
	
	public virtual void PlayClickEffect()
	{
		// An empty or null name counts as no effect.
		if (!string.IsNullOrEmpty(onClickEffect.name)) {
            PoolObject.Spawn(onClickEffect, new Vector3(), new Quaternion(), null);
		}
	}
	
	
	
	protected virtual void SetSoundEvents(QUALARAButtonStyleBase ButtonStyleBase)
	{
		if(ButtonStyleBase != null )
		{
			// Priority: the style's own sound, then silence for a Quiet style, else the global
			// default.
			if(ButtonStyleBase.clickSoundEvent != 0)
				onClickSoundEvent = ButtonStyleBase.clickSoundEvent;
			else if(ButtonStyleBase.soundType == QUALARASoundType.Quiet)
				onClickSoundEvent = 0;
			else
				onClickSoundEvent = GlobalPoolSoundData.instance.default_ButtonClick;
			
					
			
			if(ButtonStyleBase.mouseOverSoundEvent != 0)
				onMouseOverSoundEvent = ButtonStyleBase.mouseOverSoundEvent;
			else if(ButtonStyleBase.soundType == QUALARASoundType.Quiet)
				onMouseOverSoundEvent = 0;
			else
				onMouseOverSoundEvent = GlobalPoolSoundData.instance.default_MouseOver;
			
			// Copied as is, so an empty style effect clears any earlier one; a null style changes
			// nothing.
			onClickEffect = ButtonStyleBase.clickEffect;
		}

	}
	
	
	public virtual void OnSpawn()
	{
	}
	
	public virtual void OnDespawn()
	{
		
	}
	
	

}
