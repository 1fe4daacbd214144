using UnityEngine;

[AddComponentMenu("")]
[RequireComponent (typeof (QUALARAImage))]
public class QUALARAProgressBar : QUALARABase
{
	public ProgressBarDirection direction = ProgressBarDirection.Right;
	[Range(0f, 1f)]
	public float initialPct = 0f;
	public bool animate = false;

	private QUALARAImage image;
	private Transform imageTransform;
	private float originalWidth;
	private float originalHeight;

	[Range(0f, 1f)]
	public float idealPct = 0f;
	private float curPct = -1f;
	private bool isInitialized = false;

	public float animationSpeed = 1.0f;
	
	private Vector3 originalPosition = Vector3.zero;

	public override void Start()
	{
		base.Start();
		Init();
	}

	public void SetProgress( float pct ){
		SetProgress( pct, false );
	}
	
	public void SetProgress( float pct, bool ignoreAnimation )
	{
		float borderAdjustemnt = 0.0f;
		Init();
		if( image.isScale9 ){
			if( direction == ProgressBarDirection.Right || direction == ProgressBarDirection.Left ){
				borderAdjustemnt = ( image.scale9borderLeft + image.scale9borderRight ) / ( originalWidth / 0.01f );
			}
			else {
				borderAdjustemnt = ( image.scale9borderTop + image.scale9borderBottom ) / ( originalHeight / 0.01f );
			}
		}
		// adjust to fit scale9 requirements
		if( pct < borderAdjustemnt ) {
			pct = borderAdjustemnt;
		}
		
		idealPct = pct;
		if( !animate || ignoreAnimation ){
			SetSize( idealPct );
		}
	}


	void Init()
	{
		if( isInitialized )
			return;

		image = GetComponent<QUALARAImage>();
		imageTransform = image.transform;
		originalWidth = image.width;
		originalHeight = image.height;
		originalPosition = image.transform.localPosition;
		isInitialized = true;
		SetSize(0.0f);
	}
	
	void SetSize( float pct )
	{
		Vector3 newPos;
		
		// if not playing we cannot set these values on the image
		if( !Application.isPlaying ) {
			return;
		}

		Init();
		
		// clamp to desired range
		curPct = Mathf.Clamp01( pct );
		
		// use visibility on the image. 0 - not visible. >0 visible
		// use curpct instead of pct to test, it assures us its between [0,1]
		if( curPct == 0 && image.IsVisible() ){
			image.Hide();
			return;
		}
		else if( curPct > 0 && !image.IsVisible() ) {
			image.Show();
		}
		
		// position of the image remains the same
		float x = originalPosition.x;
		float y = originalPosition.y;
		
		// desired sizing behavior
		if( direction == ProgressBarDirection.Right ){
			image.SetWidth( curPct * originalWidth );
			x = originalPosition.x - originalWidth * 0.50f * ( 1.0f - curPct );
		}
		else if( direction == ProgressBarDirection.Left ){
			image.SetWidth( curPct * originalWidth );
			x = originalPosition.x + originalWidth * 0.50f * ( 1.0f - curPct );
		}
		else if( direction == ProgressBarDirection.Up ){
			image.SetHeight( curPct * originalHeight );
			y = originalPosition.y - originalHeight * 0.50f * ( 1.0f - curPct );
		}
		else if( direction == ProgressBarDirection.Down ){
			image.SetHeight( curPct * originalHeight );
			y = originalPosition.y + originalHeight * 0.50f * ( 1.0f - curPct );
		}

		// finally set new position
		newPos = originalPosition;
		newPos.x = x;
		newPos.y = y;
		
		imageTransform.localPosition = newPos;
	}
	
	void Update()
	{
		if( !Application.isPlaying || !animate ) {
			return;
		}
		
		if( idealPct == curPct ) {
			return;
		}
		
		// get difference between ideal and current pct
		float diff = idealPct - Mathf.Clamp01( curPct );
		
		// get sign and modulate by speed of change
		float modulation = Mathf.Sign( diff ) * ( animationSpeed * QUALARASystem.UIDeltaTime );
		
		// if we are going to overshoot ideal, just set
		if( Mathf.Abs( modulation ) >= Mathf.Abs( diff ) ) {
			SetSize( idealPct );
		}
		else {
			// continue with the circus
			SetSize( curPct + modulation );
		}
	}
}
