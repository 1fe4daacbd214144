using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A component attatched to game object will display a line renderer constructed from points of that game object
/// </summary>
[AddComponentMenu("FX/Line Effect")]
public class LineEffect : MonoBehaviour
{
	public bool debugLineEffect;
    public float fixedPointScalar = 1.0f;
    public float lineStartWidth = 1.0f;
    public float lineEndWidth = 1.0f;
    public Color lineStartColor = Color.white;
    public Color lineEndColor = Color.white;
    internal Color curStartColor = Color.white;
    internal Color curEndColor = Color.white;
    protected GameObject lineChild;
    protected LineRendererWrapper line;
    protected Vector2 matBaseScale;
    protected Vector2 matScale;
    public Vector3[] fixedPoints;
    protected List<Vector3> setPoints;
    protected MemoryBuffer<Vector3> verticesBuffer;
    public Material mat;
    protected Material tempMat;
    public bool useTubeRenderer;
    public int tubeRadialSegments = 5;
    /// <summary>
    /// Measured in viewport units, where the full screen spans 0 to 1. Zero disables thinning.
    /// </summary>
    public float minScreenSpaceBetweenPoints;
    public int numZigs;
    public bool useWorldSpace = true;
    public bool zigRandom;
    public bool zigThenCurve = true;
    public bool zigsScaleWithScreenSpace;
    public float minZigAmp;
    public float maxZigAmp;
    public float minZigScale = 0.1f;
    public float maxZigScale = 1.0f;
    /// <summary>
    /// Static and shared by every LineEffect. Its contents only matter between StartBufferWrite and
    /// the copy at the end of ApplyZigs.
    /// </summary>
    protected static MemoryBuffer<Vector3> tempBuffer = new MemoryBuffer<Vector3>(100);
    public float forkLength = 0.25f;
    public bool camRelativeZigAxis;
    public Vector3 zigStartAxis = new Vector3(0, 1, 0);
    public float turnPerZig;
    public float turnPerSecond;
    protected float startTurn;
    public int curvePoints;
    public float scatterSpeed = 1.0f;
    public bool bCurvePointsPerMeter = true;
    public bool bCurvePointsScreenSpacePerUnit;
    public enum CurveType { NewCatmullRom, NewBezier }
    public CurveType curveType;
    public float smoothFactor;
    /// <summary>
    /// Zero or less applies smoothing to every point.
    /// </summary>
    public float smoothPointBracketingRange;
    public bool isTrail;
    public float trailDelay;
    public float trailMinVel;
    public float minTrailSegment = 0.05f;
    public float minTrailPeriod = 0.015f;
    protected float skippedTrailLength;
    protected float skippedTrailTime;

    public int maxTrailPoints = 10;
    public float maxTrailTime = 1.0f;
    protected List<float> trailTimes;
    public bool isTracer;
    public float speed;
    public float minTracerLength = 0.5f;
    public float maxTracerLength = 0.015f;
    public Vector3 tracerAxis = Vector3.forward;
    internal Vector3 startLoc = Vector3.zero;
    internal Vector3 endLoc = Vector3.zero;
    /// <summary>
    /// In UpdateTracer, zero or less means the trace distance is not capped.
    /// </summary>
    internal float maxTrace;
    public float scrollSpeed;
    public bool scrollU;
    public bool scrollV;
    protected Vector2 scrollOffset = Vector2.zero;
    public float animationFPS;
    public int animationTileX = 1;
    public int animationTileY = 1;
    public int animationStartFrame;
    public bool animationReverse;
    public bool bOnGround;
    public float fadeTime;
    /// <summary>
    /// A negative value means the effect never times out.
    /// </summary>
    public float duration = -1.0f;
    public float textureLength;
    protected float totalLength;
    protected float timer;
    protected bool isDone;
    protected PerlinC noise;
    protected float oneOverZigs;
    protected float zigPM;
    private bool isFirstFrame = true;
    protected Particle[] particles;
    public bool manageParticles;
    public bool particlesBetweenZigAndCurve;
    public bool particlesPostZigAndCurve;
    public bool particlesPreZigAndCurve = true;
    protected Vector3 hiddenLoc = new Vector3(0, -2000, 0);
    /// <summary>
    /// One particle is placed on the first vertex and then on every pointsPerParticle-th vertex
    /// after it. Zero or less disables particle updates.
    /// </summary>
    public int pointsPerParticle = 1;
    public AudioClip lineSound;
    public bool loopingSound;
    public float lineVolume = 1;
    public float minPitch = 1;
    public float maxPitch = 1;
    public float minDistance = 5;
    public float maxDistance = 50;
    private bool initializedTrailTracer = false;
    internal bool forceTrailFade = false;
    private bool trailPaused = false;
    internal float trailPauseTime = 0;
    private bool tracing = false;
    private Vector3 lastPos = Vector3.zero;
    private Vector3 traceDir = Vector3.zero;
    private Vector3 traceStart = Vector3.zero;


    /// <summary>
    /// Setup the line renderer for operation
    /// </summary>
    public void Awake()
    {	
		// Create a child game object to hold the line renderer
        if (gameObject != null)
        {
            lineChild = new GameObject("lineChild");
            lineChild.tag = gameObject.tag;
            lineChild.layer = gameObject.layer;
            lineChild.transform.parent = this.transform;
            lineChild.transform.localPosition = Vector3.zero;
            lineChild.transform.localRotation = Quaternion.identity;

            line = lineChild.AddComponent<LineRendererWrapper>();
            if (useTubeRenderer)
            {
                line.Initialize(LineRendererWrapper.LineRenderType.Tube);
                line.SetRadialSegmentCount(tubeRadialSegments);
            }
            else
            {
                line.Initialize(LineRendererWrapper.LineRenderType.Flat);
            }
            line.castShadows = false;
            line.receiveShadows = false;
		}

        if (lineSound != null && lineChild.audio == null)
        {
            lineChild.AddComponent<AudioSource>();
        }

        if (lineSound != null && lineChild.audio != null)
        {
            lineChild.audio.clip = lineSound;
            lineChild.audio.volume = lineVolume;
            lineChild.audio.pitch = UnityEngine.Random.Range(minPitch, maxPitch);
            lineChild.audio.rolloffMode = AudioRolloffMode.Linear;
            lineChild.audio.minDistance = minDistance;
            lineChild.audio.maxDistance = maxDistance;
            if (loopingSound)
            {
                lineChild.audio.loop = true;
            }
        }

        setPoints = new List<Vector3>();
        verticesBuffer = new MemoryBuffer<Vector3>(100);
		trailTimes = new List<float>();
		
        // Copy the material, so we can use different tiling between line instances
        if (line != null && mat == null)
        {
			// Each instance gets its own material copy, so writing mainTextureScale or offsets
			// never touches the shared asset.
			tempMat = new Material(line.material);	
		}
        else if (line != null && mat != null)
        {
			tempMat = new Material(mat);
		}        
        
		// Apply temp material
        line.material = tempMat;

        // Store original material tiling, so we can scale it later
		if (tempMat != null)
		{
			// The original tiling is kept so DrawLine can rebuild the scale from it every frame.
			matBaseScale = tempMat.mainTextureScale;
		}		

        if (numZigs > 0){
            oneOverZigs = 1.0f / (float)numZigs;
        }
        else {
            oneOverZigs = 0.0f;
        }

        if (totalLength != 0) {
            zigPM = (float)numZigs / totalLength;
        }
        else {
            zigPM = 0.0f;
        }
        if (lineChild != null)
        {
            // The child stays inactive until DrawLine first has a valid line to show.
            lineChild.SetActive(false);
        }
	}




    /// <summary>
    /// Initialize
    /// </summary>
    public void Init()
    {
        isDone = false;	
        timer = 0.0f;
		isFirstFrame = true;
		CleanLine();
    }




    /// <summary>
    /// Update
    /// </summary>
    public void Update()
    {	
        if (isDone)
        {
            return;
        }	
		
        timer += Time.deltaTime;
        // A negative duration never expires. Once expired, Update returns early until Init or
        // OnEnable resets isDone.
        if (duration >= 0.0f && timer >= duration)
        {
            isDone = true;
			CleanLine();
            return;
        }
		
		// Do nothing if there's no line renderer
        if (line == null)
        {
            return;
        }
        // Update trail
		if (isTrail)
        {
            if (isTracer)
            {
                if (!initializedTrailTracer)
                {
                    traceDir = transform.rotation * tracerAxis.normalized;
                    traceStart = gameObject.transform.position;
                    initializedTrailTracer = true;
                }
                else
                {
                    Vector3 traveledVector = endLoc - traceStart;
                    if (isFirstFrame)
                    {
                        // The first trail-tracer frame advances by half the tracer length scaled
                        // by deltaTime, not by speed.
                        gameObject.transform.position += traceDir * (maxTracerLength*0.5f) * Time.deltaTime;
                        isFirstFrame = false;
                        if (traveledVector.magnitude > maxTrace)
                        {
                            gameObject.transform.position = traceStart + (traceDir * maxTrace*0.5f);
                        }
                    }
                    else
                    {
                        gameObject.transform.position += traceDir * speed * Time.deltaTime;
                    }
                    if (traveledVector.magnitude > maxTrace)
                    {
                        // The object is never left further than maxTrace from where the trace
                        // began.
                        gameObject.transform.position = traceStart + (traceDir * maxTrace);
                        
                    }
                }
            }
			UpdateTrail();	
		}
		// Update tracer
        else if (isTracer)
        {
			UpdateTracer();
		}
		
		// Update line
        line.SetWidth(lineStartWidth, lineEndWidth);
		line.material = tempMat;
		PlotLine();
    }



    /// <summary>
    /// Hide the particles
    /// </summary>
    public void HideParticles()
    {
        if (!manageParticles)
        {
            return;
        }

        if (particleEmitter == null)
        {
            return;
        }

        // Emission is turned off so the emitter never spawns particles by itself. Positions come
        // only from UpdateParticles.
        particleEmitter.emit = false;
        particles = particleEmitter.particles;
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].position = hiddenLoc;
                particles[i].energy = 0;
            }

            particleEmitter.particles = particles;
        }
    }



    /// <summary>
    /// Clean out the line renderer
    /// </summary>
    public void CleanLine()
    {
        if (setPoints != null)
        {
            setPoints.Clear();
        }

        if (trailTimes != null)
        {
            trailTimes.Clear();
        }

        if (verticesBuffer != null)
        {
            verticesBuffer.Clear();
        }
        HideParticles();
        
        curStartColor = lineStartColor;
        curEndColor = lineEndColor;
        
        // Kill the line renderer for now
        if (line)
        {
            // Clear vertices
            line.SetVertexCount(0);

            // Disable it
            line.enabled = false;

            // Reset width, color, worldspace
            line.SetWidth(lineStartWidth, lineEndWidth);
            line.SetColors(curStartColor, curEndColor);
			line.useWorldSpace = useWorldSpace;
        }
		
		// Tracing must be restarted
		tracing = false;
		// Both tracing flags are cleared so the next trace re-reads the object's rotation and
		// position.
		initializedTrailTracer = false;
		
		// Reset the direction vector
		traceDir = Vector3.forward;
		
		// Reset the temporary start and end locations
		startLoc = Vector3.zero;
		endLoc = Vector3.zero;
		
		// Reset the random start turn
		startTurn = UnityEngine.Random.Range(0f, 360f);
		
		// Deactivate the child game object for re-use later
        if (lineChild != null)
        {
		    lineChild.SetActive(false);
            if (lineChild.audio != null && lineChild.audio.isPlaying)
            {
                lineChild.audio.Stop();
                // Pitch is re-rolled only when a playing sound is stopped.
                lineChild.audio.pitch = UnityEngine.Random.Range(minPitch, maxPitch);
            }
        }
    }


    /// <summary>
    /// Perform the zig, curve and draw steps
    /// </summary>
    /// <returns>
    /// Returns true if the line is valid, the resulting points will be in the vertices buffer
    /// </returns>
    public bool PlotLine()
    {
		// Do nothing if there's no line renderer
        if (line == null)
        {
            return false;
        }

        // Do nothing if there're no points to plot
        if (verticesBuffer == null)
        {
            return false;
        }

        // Clear vertices
        totalLength = 0.0f;
        verticesBuffer.StartBufferWrite();

		// Set points take precedence over fixedPoints whenever there are at least two of them.
		// Only fixedPoints are scaled by fixedPointScalar.
		if ((setPoints != null) && setPoints.Count >= 2)
		{
            for (int i = 0; i < setPoints.Count; i++)
            {
                verticesBuffer.Add(setPoints[i]);
            }
        }
		else if ((fixedPoints != null) && fixedPoints.Length >= 2)
		{
            for (int i = 0; i < fixedPoints.Length; i++)
            {
                verticesBuffer.Add(fixedPoints[i]*fixedPointScalar);
            }
        }
        int bufferCount = verticesBuffer.EndBufferWrite();

        // check bufferCount if line isn't trippy
        if (verticesBuffer == null || bufferCount < 2)
        {
            return false;
        }

        // Measure total length of vertices
        for (int i = 0; i < bufferCount; i++)
        {
            if (i > 0)
            {
                totalLength += (verticesBuffer[i] - verticesBuffer[i - 1]).magnitude;
            }
        }
        if (totalLength <= 0.0f)
        {
            return false;
        }
        // zigPM is recomputed here because totalLength is still zero when Awake runs, which leaves
        // zigPM at 0 there.
        zigPM = (float)numZigs / totalLength;

        // Update the particles
        if (particlesPreZigAndCurve) {
            UpdateParticles();
        }

        // Add the extra vertices for the zigs and curve, and update particles accordingly
        if (zigThenCurve)
        {
            ApplyZigs();
            if (particlesBetweenZigAndCurve)
            {
                UpdateParticles();
            }
            ApplyCurve();
        }
        else
        {
            ApplyCurve();
            if (particlesBetweenZigAndCurve)
            {
                UpdateParticles();
            }
            ApplyZigs();
        }

        // Update the particles
        if (particlesPostZigAndCurve)
        {
            UpdateParticles();
        }

        // check verticesBuffer.Count if line isn't trippy
        if (verticesBuffer == null || verticesBuffer.Count < 2)
        {
            return false;
        }

        // Draw it!
        DrawLine();
        return true;
    }



    /// <summary>
    /// Apply zig and zags
    /// </summary>
    public void ApplyZigs()
    {
        // Skip zag operation if there are none
        if (numZigs <= 0 || totalLength <= 0.0f)
        {
            return;
        }

        // Do nothing if nothing was plotted before
        if (verticesBuffer == null || verticesBuffer.Count < 2)
        {
            return;
        }

        // Make a random zig or zag line
        tempBuffer.StartBufferWrite();
        if (zigRandom)
        {
            // Make a new noise generator if necessary
            if (noise == null)
            {
                noise = new PerlinC();
            }

            // Stop if we failed at find noise generator
            if (noise == null)
            {
                return;
            }

            // The three channels sample noise at different time rates so the x, y and z
            // displacements do not move in lockstep.
            float t = Time.time*scatterSpeed* 0.1365143f;
            float t2 = Time.time*scatterSpeed* 1.21688f;
            float t3 = Time.time*scatterSpeed* 2.5564f;

            // Go thru the lines to be zagged!
            totalLength = 0;
            for (int i = 0; i < verticesBuffer.Count - 1; i++)
            {
                // Figure out how much we need to zig this line segment
                Vector3 lineSegment = verticesBuffer[i + 1] - verticesBuffer[i];
                totalLength += lineSegment.magnitude;
                // zigPM is zigs per unit length. Example: numZigs 10 over a 5-unit line gives 2
                // per unit, so a 1.6-unit segment gets 3 zigs, at 0, 1/3 and 2/3 along it.
                float zigThisSegment = zigPM * lineSegment.magnitude;

                // Scale zigs with screenspace
                if (zigsScaleWithScreenSpace)
                {
                    Vector3 viewportPoint = Camera.main.WorldToViewportPoint(verticesBuffer[i]);
                    viewportPoint.z = 0;
                    Vector3 viewportPoint2 = Camera.main.WorldToViewportPoint(verticesBuffer[i + 1]);
                    viewportPoint2.z = 0;
                    Vector3 viewportSeg = viewportPoint2 - viewportPoint;
                    // Viewport length is clamped to [minZigScale, maxZigScale]. Example: 4 zigs on
                    // a segment 0.05 of the screen long with minZigScale 0.1 become 0.4, and the
                    // line below raises that to 1.
                    zigThisSegment *= Mathf.Clamp(viewportSeg.magnitude, minZigScale, maxZigScale);
                }

                int numZigsThisSegment = (int)Mathf.Max(1, zigThisSegment);
                oneOverZigs = 1.0f / (float)numZigsThisSegment;

                // Add random points between these two
                for (int a = 0; a < numZigsThisSegment; a++)
                {
                    // Vary zig amplitude for each zig
                    float varyMinMax = UnityEngine.Random.Range(minZigAmp, maxZigAmp);

                    // Get the base point for this particular zig
                    Vector3 newVertex = Vector3.Lerp(verticesBuffer[i], verticesBuffer[i + 1], oneOverZigs * a);

                    // Apply some noise from that base point
                    Vector3 zigDisplace = new Vector3(noise.Noise(t + newVertex.x, t + newVertex.y, t + newVertex.z),
                                                      noise.Noise(t2 + newVertex.x, t2 + newVertex.y, t2 + newVertex.z),
                                                      noise.Noise(t3 + newVertex.x, t3 + newVertex.y, t3 + newVertex.z));
                    // Displacement grows with a, so the zig at a = 0 stays exactly on the original
                    // vertex and later zigs stray further.
                    newVertex += zigDisplace * varyMinMax * (a * oneOverZigs);

                    // Add this zig!
                    tempBuffer.Add(newVertex);
                }
            }
        }
        else
        {
            // Go thru the line of fixed vertices and zigzag!
            totalLength = 0.0f;

            // Get zig axis tranformed by current rotation
            Vector3 fixedZigStartAxis = zigStartAxis;
            if (!useWorldSpace)
            {
                fixedZigStartAxis = transform.rotation * fixedZigStartAxis;
            }
            if (camRelativeZigAxis)
            {
                if (Camera.main.transform != null)
                {
                    // Camera rotation is applied to the raw zigStartAxis, so it replaces the
                    // object rotation applied above rather than combining with it.
                    fixedZigStartAxis = Camera.main.transform.rotation * zigStartAxis;
                }
            }
            
            // First, calculate the base start turn from which to keep turning
            startTurn += Time.deltaTime * turnPerSecond;
			
			// Rotate the zig axis by start turn first, before
			// going on and handling all the segments
			Vector3 tmp = verticesBuffer[1] - verticesBuffer[0];
			fixedZigStartAxis = Quaternion.AngleAxis(startTurn, tmp.normalized) * fixedZigStartAxis;

            // Then, determine the initial turn start
            float segmentTurnStart = startTurn;

            // Remember the first zig axis
            Vector3 prevZigAxis = fixedZigStartAxis;

            for (int i = 0; i < verticesBuffer.Count - 1; i++)
            {
                // Figure out how much we need to zig this line segment
                Vector3 lineSegment = verticesBuffer[i + 1] - verticesBuffer[i];
                float segMag = lineSegment.magnitude;
                totalLength += segMag;
                // Truncation means a segment shorter than 1 / zigPM gets no zigs and is passed
                // through unchanged.
                int numZigsThisSegment = (int)(zigPM * segMag);

                // Handle cases that cause zero divisions
                if (numZigsThisSegment == 0)
                {
                    // Just add this line segments start point
                    tempBuffer.Add(verticesBuffer[i]);
                }
                else
                {
                    // Reset the zig axis
                    fixedZigStartAxis = zigStartAxis;
                    if (!useWorldSpace)
                    {
                        fixedZigStartAxis = transform.rotation * fixedZigStartAxis;
                    }
                    if (camRelativeZigAxis)
                    {
                        if (Camera.main.transform != null)
                        {
                            fixedZigStartAxis = Camera.main.transform.rotation * zigStartAxis;
                        }
                    }

                    // Apply the segment turn start
                    fixedZigStartAxis = Quaternion.AngleAxis(segmentTurnStart, lineSegment.normalized) * fixedZigStartAxis;

                    // Keep track of the zig axis from last zig
                    prevZigAxis = fixedZigStartAxis;

                    // Store how much we need to segment our line zag
                    oneOverZigs = 1.0f / (float)numZigsThisSegment;

                    // Add random points between this segments start and end points
                    for (int a = 0; a < numZigsThisSegment; a++)
                    {
                        // Vary zig amplitude for each zig
                        float varyMinMax = UnityEngine.Random.Range(minZigAmp, maxZigAmp);

                        // Get the base point for this particular zig
                        Vector3 newVertex = Vector3.Lerp(verticesBuffer[i], verticesBuffer[i + 1], oneOverZigs * a);

                        // Apply some noise from that base point
                        // Interpret the other zig axes we haven't had to figure out yet
                        // newZigStartAxis will vary from previous zig axis after each new zag
                        Vector3 newZigStartAxis = -prevZigAxis;
                        if (turnPerZig != 0)
                        {
                            newZigStartAxis = Quaternion.AngleAxis(turnPerZig, lineSegment.normalized) * newZigStartAxis;
                        }
                        // segmentTurnStart keeps accumulating across segments, so the twist
                        // continues into the next segment instead of restarting.
                        segmentTurnStart += turnPerZig;

                        // Apply the next zag
                        newVertex += newZigStartAxis * varyMinMax;
                        tempBuffer.Add(newVertex);

                        // Store new zag axis for next go around
                        prevZigAxis = newZigStartAxis;
                    }
                }
            }
        }
        // If fewer than two points were produced, verticesBuffer is left as it was.
        int tempBufferCount = tempBuffer.EndBufferWrite();

        // check bufferCount if line isn't trippy
        if (tempBufferCount < 2)
        {
            return;
        }
        Vector3 lastLineVertex = verticesBuffer[verticesBuffer.Count - 1];

        verticesBuffer.StartBufferWrite();
        MemoryBuffer<Vector3>.Copy(tempBuffer, verticesBuffer);
        // The zig loops emit points from each segment's start up to, but not including, its end.
        // The final vertex of the line is therefore appended here.
        verticesBuffer.Add(lastLineVertex);
        verticesBuffer.EndBufferWrite();
    }




    /// <summary>
    /// Curve the line
    /// </summary>
    public void ApplyCurve()
    {
        // Skip curve if there are none
        if (curvePoints <= 0 || totalLength <= 0.0f)
        {
            return;
        }

        // Do nothing if nothing was plotted before
        if (verticesBuffer == null || verticesBuffer.Count < 2)
        {
            return;
        }

        // Update path
        Vector3[] curvedLinePoints = null;
        int count = 0;

        switch (curveType){
            case CurveType.NewCatmullRom:
                if (bCurvePointsScreenSpacePerUnit)
                {
                    curvedLinePoints = SplineUtility.NewCatmullRomScreenSpace(
                                                                verticesBuffer.GetBufferData(),
                                                                verticesBuffer.Count,
                                                                curvePoints,
                                                                false,
                                                                out count);
                }
                else
                {
                    curvedLinePoints = SplineUtility.NewCatmullRom(
                                                                verticesBuffer.GetBufferData(),
                                                                verticesBuffer.Count,
                                                                curvePoints,
			                                                    false,
                                                                bCurvePointsPerMeter,
                                                                out count);
                }
			break;
            case CurveType.NewBezier:
                curvedLinePoints = SplineUtility.NewBezier(
                                                    (SplineUtility.EaseDelegate)SplineUtility.EaseInQuad,
				                                    verticesBuffer.GetBufferData(),
				                                    verticesBuffer.Count,
				                                    (float)curvePoints,
                                                    out count);
			break;
        }

        if (curvedLinePoints == null || count < 2)
        {
            return;
        }
        
        // Smooth the curved line, but only if the line is long enough to be curved
        if (smoothFactor > 0 && count > 3)
        {
            // Smoothing works in place, so each point is pulled toward the midpoint of a left
            // neighbour that has already been smoothed. Example: neighbours (0,0,0) and (2,0,0),
            // point (1,1,0) and smoothFactor 0.5 give (1,0.5,0).
            for (int i = 0; i < count - 2; i++)
            {
                Vector3 left = curvedLinePoints[i + 2] - curvedLinePoints[i];
                // A bracketing range of zero or less smooths every point. Otherwise only points
                // whose two neighbours lie closer than the range are smoothed.
                if (smoothPointBracketingRange <= 0.0f || left.magnitude < smoothPointBracketingRange)
                {
                    Vector3 middle = curvedLinePoints[i] + (left / 2);
                    curvedLinePoints[i + 1] = Vector3.Lerp(curvedLinePoints[i + 1], middle, smoothFactor);
                }
            }
        }

        verticesBuffer.StartBufferWrite();
        for (int i = 0; i < count; i++)
        {
            verticesBuffer.Add(curvedLinePoints[i]);
        }
        verticesBuffer.EndBufferWrite();
    }





    /// <summary>
    /// Update the particles
    /// </summary>
    public void UpdateParticles()
    {
        if (!manageParticles)
        {
            return;
        }

        if (particleEmitter == null)
        {
            return;
        }

        if (verticesBuffer == null)
        {
            return;
        }

        if (verticesBuffer.Count <= 0)
        {
            return;
        }

        if (pointsPerParticle <= 0)
        {
            return;
        }

        int particleCount = 0;
        particleEmitter.emit = false;
        particles = particleEmitter.particles;
        if (particles != null)
        {
            particleCount = particles.Length;
        }

        // Example: 23 vertices at 4 points per particle need 5 particles. With 3 alive, 2 are
        // emitted. Surplus particles are never removed, only hidden.
        int emitCount = (verticesBuffer.Count / pointsPerParticle) - particleCount;
        if (emitCount > 0)
        {
            particleEmitter.Emit(emitCount);
        }

        particles = particleEmitter.particles;
        if (particles == null)
        {
            return;
        }
        if (particles.Length <= 0)
        {
            return;
        }

        // Hide the particles first
        HideParticles();
        
        // Update a particle wherever a vertex exists
        int ppIndex = 0;
        int particleArrayIndex = 0;
        for (int i = 0; i < verticesBuffer.Count; i++)
        {
            // Update the particle slot
            Vector3 force = Vector3.zero;
            if (i > 0)
            {
                force = verticesBuffer[i] - verticesBuffer[i - 1];
            }
            if (particles != null && particles.Length > 0 && particleArrayIndex < particles.Length)
            {
                // Only spawn particle on first vert or every X loops
                if (((i == 0) || ((pointsPerParticle > 0) && (ppIndex >= (pointsPerParticle-1)))))
                {
                    particles[particleArrayIndex].position = verticesBuffer[i];
                    // Velocity points back along the incoming segment with a random length up to
                    // forkLength. On the first vertex force is zero, so the velocity is zero.
                    particles[particleArrayIndex].velocity = -force.normalized * (forkLength * UnityEngine.Random.value);
                    particles[particleArrayIndex].energy = 1;
                    particleArrayIndex++;
                    ppIndex = 0;
                }
                else
                {
                    ppIndex++;
                }
            }
        }
        
        // Set the particle changes
        if (particles != null)
        {
            particleEmitter.particles = particles;
        }
    }


	
	/// <summary>
    /// Assign generated zig and curved points to line renderer
    /// </summary>
    public void DrawLine()
    {	
		// Do nothing if there's no line renderer
        if (line == null)
        {
            return;
        }

        // Do nothing if there're no points to plot
        if (verticesBuffer == null)
        {
            return;
        }

        // Stop if we don't have valid points to plot
        if (verticesBuffer.Count < 2)
        {
            return;
        }
        if (totalLength <= 0.0f)
        {
            return;
        }

		// Check to see if we have to thin out points that are too close on screen
        if (minScreenSpaceBetweenPoints > 0.0f)
		{
			// Skip the line renderer vertex if it lies too close to its other points
			totalLength = 0.0f;
			Vector3 accPoint = verticesBuffer[0];
			Vector3 vp1 = Camera.main.WorldToViewportPoint(verticesBuffer[0]);
			vp1.z = 0;
			// i starts at 1 and stops before the last index, so the first and last vertices are
			// always kept. Distance is measured from the last kept point, not from the immediate
			// neighbour.
			for (int i = 1; i < verticesBuffer.Count - 1; i++)
	        {
				Vector3 testPoint = verticesBuffer[i];
				Vector3 vp2 = Camera.main.WorldToViewportPoint(verticesBuffer[i]);
				vp2.z = 0;
	            Vector3 viewportDist = vp2 - vp1;
				if (viewportDist.magnitude < minScreenSpaceBetweenPoints)
				{
                    verticesBuffer.RemoveAt(i);
                    // RemoveAt shifts the following vertices down, so the same index is tested
                    // again.
                    i--;
				}
				else
				{
					// totalLength is remeasured over the kept points only, so the UV scale below
					// matches the thinned line.
					totalLength += (testPoint - accPoint).magnitude;
					accPoint = testPoint;
					vp1 = vp2;
				}
			}
            // capture the last segment too
            totalLength += (verticesBuffer[verticesBuffer.Count - 1] - accPoint).magnitude;
		}

        // Set the vertex count
        line.SetVertexCount(verticesBuffer.Count);

        // Update all the vertex changes
        for (int i = 0; i < verticesBuffer.Count; i++)
        {
            line.SetPosition(i, verticesBuffer[i]);
        }

        // Update the UV if required
        matScale = matBaseScale;
        if (tempMat != null && textureLength > 0.0f && totalLength > 0.0f)
        {            
            // Example: textureLength 2 on a 10-unit line multiplies the base U scale by 0.2. The
            // scale is rebuilt from matBaseScale every draw, so it never compounds across frames.
            float uvMultiplier = textureLength / totalLength;
            matScale.x *= uvMultiplier;
            tempMat.mainTextureScale = matScale;
        }
        else if (tempMat != null)
        {
            tempMat.mainTextureScale = matScale;
        }

        // Scroll the texture if necessary
        ScrollTexture();

        // Animate the texture if necessary
        AnimateTexture();

        // (Re)Enable the line
        line.enabled = true;
        if (lineChild && !lineChild.activeSelf)
        {
            lineChild.SetActive(true);
        }
		
        // The sound is started once and not restarted while it is still playing.
        if (lineSound != null && lineChild.audio != null && !lineChild.audio.isPlaying)
        {
            SoundManager.PlayAudioSource(lineChild.audio);
        }
	}
	
	
	
	
	/// <summary>
	/// Set vertices for trail, overwriting old verts
	/// </summary>
    public void SetVertices(Vector3[] verts)
	{
		if (verts == null)
        {
			return;
		}

        if (setPoints == null)
        {
            return;
        }

		setPoints.Clear();
        AddVertices(verts);
	}
	
	
	
	
	/// <summary>
	/// Add vertices for trail, keeping old verts
	/// </summary>
    public void AddVertices(Vector3[] verts)
	{
		if (verts == null)
        {
			return;
		}

        if (setPoints == null)
        {
            return;
        }

		for (int i = 0; i < verts.Length; i++)
		{
            setPoints.Add(verts[i]);
		}
	}
	
	
	
	/// <summary>
	/// Add a single vert
	/// </summary>
    public void AddVert(Vector3 vert)
	{
        if (setPoints == null)
        {
            return;
        }

        setPoints.Add(vert);
	}
	
	
	
	
	/// <summary>
	/// Clear all vertices
	/// </summary>
    public void ClearVertices()
	{
        if (setPoints == null)
        {
            return;
        }

        setPoints.Clear();
	}


	
	
	/// <summary>
	/// Update the trail logic
	/// </summary>
    public void UpdateTrail()
    {
		// Do nothing if there's no line renderer
        if (line == null)
        {
            return;
        }

        if (setPoints == null)
        {
            return;
        }

        if (trailTimes == null)
        {
            return;
        }

		// Make sure we've finished the trail delay first
		if (timer < trailDelay)
		{
			setPoints.Clear();
			trailTimes.Clear();
			return;
		}
		
		// Advance the pause timer
		trailPauseTime += Time.deltaTime;

        // Check and reset if trailing lists are different
        if (setPoints.Count != trailTimes.Count)
        {
            setPoints.Clear();
            trailTimes.Clear();
        }

        // Vector3.zero marks lastPos as unset, so on the first call the measured velocity is zero.
        if (lastPos == Vector3.zero)
        {
            lastPos = gameObject.transform.position;
        }

        Vector3 totalVel = gameObject.transform.position - lastPos;
        // Speed is in units per second, and a trailMinVel of zero disables the check. Moving
        // slower than the minimum pauses the trail just as forceTrailFade does.
        bool forceNew = (trailMinVel > 0) && ((totalVel.magnitude < 0) || (Time.deltaTime <= 0) || ((totalVel.magnitude/Time.deltaTime) < trailMinVel));
		if (!forceTrailFade && !forceNew)
		{
			// Unpause if we were paused before
			if (trailPaused)
			{
				trailPaused = false;
                // Clearing on resume starts a fresh trail instead of bridging the gap to the
                // points left before the pause.
                setPoints.Clear();
                trailTimes.Clear();
				if (fadeTime > 0.0f)
				{
					SetAlphaScale(1.0f);
				}
			}
			
			// check new position vs min trail segment & update last trail pos
			if (setPoints.Count > 1 && trailTimes.Count > 1)
			{
                Vector3 diff = gameObject.transform.position - setPoints[Mathf.Max(0, setPoints.Count - 1)];
                // While both the accumulated distance and time are under their minimums, the
                // newest point is dragged to the current position. A new point is appended once
                // either minimum is reached.
                if (((diff.magnitude + skippedTrailLength) < minTrailSegment) &&
                    ((Time.deltaTime + skippedTrailTime) < minTrailPeriod))
				{
					// update existing previous position
                    setPoints[Mathf.Max(0, setPoints.Count - 1)] = gameObject.transform.position;
                    trailTimes[Mathf.Max(0, trailTimes.Count - 1)] = Time.time;
                    skippedTrailLength += diff.magnitude;
                    skippedTrailTime += Time.deltaTime;
				}
				else
				{
					// add new position
                    setPoints.Add(gameObject.transform.position);
                    trailTimes.Add(Time.time);
                    skippedTrailLength = 0;
                    skippedTrailTime = 0;
				}
			}
			else
			{
				// add initial positions
                setPoints.Add(gameObject.transform.position);
                trailTimes.Add(Time.time);
                skippedTrailLength = 0;
                skippedTrailTime = 0;
			}
            // trailPauseTime measures time since the last point was recorded. The fade below uses
            // it.
            trailPauseTime = 0;
		}
		else
		{
			trailPaused = true;
            
			// remove old stuff if we don't have a fade time
			if (fadeTime <= 0)
			{
                setPoints.Clear();
                trailTimes.Clear();
			}
		}
		
		// Scale alpha if trail is paused
		if (fadeTime > 0.0f && trailPaused && trailPauseTime > 0.0f)
		{
			// Example: fadeTime 0.5 after 0.2 s paused gives an alpha scale of 0.6, reaching 0 at
			// 0.5 s.
			float scale = 1.0f - Mathf.Clamp01(trailPauseTime/fadeTime);
			SetAlphaScale(scale);
		}
		
		// clear off stale data
        while (setPoints.Count > maxTrailPoints)
        {
            // Oldest points are dropped from both lists together so the pairing holds. The count
            // cap applies first, then the age cap.
            setPoints.RemoveAt(0);
            trailTimes.RemoveAt(0);
        }

        while (trailTimes.Count > 0 && (Time.time - trailTimes[0]) > maxTrailTime)
        {
            setPoints.RemoveAt(0);
            trailTimes.RemoveAt(0);
        }
		
        lastPos = gameObject.transform.position;
    }





    /// <summary>
    /// Update the tracer logic
    /// </summary>
    public void UpdateTracer()
    {
		// Do nothing if there's no line renderer
        if (line == null)
        {
            return;
        }

        // Make sure we've finished the trail delay first
		if (timer < trailDelay)
		{
            // With no set points, PlotLine falls back to fixedPoints, if any, during the delay.
            setPoints.Clear();
            return;
        }
		
		// Make sure we have a direction to head off in
		if (!tracing)
		{
			traceDir = gameObject.transform.rotation * tracerAxis.normalized;
			traceStart = gameObject.transform.position;
			startLoc = traceStart;
            endLoc = traceStart;
			tracing = true;
		}
		
		// Head off in that new direction
        endLoc += traceDir * speed * Time.deltaTime;
		
		// Update vert positions
		Vector3 tracerDist = startLoc - endLoc;
		if (tracerDist.magnitude > maxTracerLength)
		{
			// The tail follows the head at no more than maxTracerLength behind.
			startLoc = endLoc + (tracerDist.normalized * maxTracerLength);
		}

		// Update vert positions
        setPoints.Clear();
		
		// Cap the ending location to never go past the start (too far away)
        bool fin = false;
        Vector3 endLoc2 = endLoc;
        if (maxTrace > 0.0f)
        {
            // Example: maxTrace 10 and length 2. The head is held at 10 from the start while the
            // tail catches up, and the effect ends once the unclamped head passes 12.
            if ((startLoc - traceStart).magnitude > this.maxTrace)
            {
                fin = true;
            }
            else if ((endLoc - traceStart).magnitude > this.maxTrace)
            {
                endLoc2 = traceStart + traceDir * maxTrace;
            }
        }
        if (!fin)
        {
            setPoints.Add(startLoc);
            setPoints.Add(endLoc2);
        }
        else
        {
            isDone = true;
            CleanLine();
        }
	}
	
	
	
	
	/// <summary>
	/// Runs when the line effect is activated
	/// </summary>
    public void OnEnable()
    {
        isDone = false;
        timer = 0;
        Init();
    }
	
	
	
	
	/// <summary>
	/// Runs when this line effect is de-activated
	/// </summary>
    public void OnDisable()
    {
        isDone = true;
        // isDone keeps Update idle while disabled. OnEnable resets both values through Init.
        timer = -1;
        CleanLine();
    }

    /// <summary>
    /// Scroll the texture if necessary
    /// </summary>
    public void ScrollTexture() {
		if (line == null || scrollSpeed == 0 || (!scrollU && !scrollV)) {
            return;
        }
		
        // % 1 keeps the offset within one texture repeat as Time.time grows. With a negative speed
        // it lies in (-1, 0].
        float offset = (Time.time * scrollSpeed) % 1;
		scrollOffset.x = scrollU ? offset : 0;
		scrollOffset.y = scrollV ? offset : 0;
        line.material.SetTextureOffset("_MainTex", scrollOffset);
    }



    /// <summary>
    /// Animate the texture if necessary
    /// </summary>
    public void AnimateTexture() {
		if (line == null || animationFPS <= 0 || animationTileX <= 0 || animationTileY <= 0) {
            return;
        }
		
        int frame = Mathf.FloorToInt(Time.time*animationFPS);
        // Worked example for a 4 by 2 sheet (8 frames): time times FPS floors to 19, and 19 % 8 =
        // 3. Reversed, that becomes 8 - 3 = 5. With start frame 2 it becomes (5 + 2) % 8 = 7. A
        // reversed frame 0 gives 8, which the modulo below wraps back to 0.
        frame %= (animationTileX * animationTileY);
        if (animationReverse) {
            frame = (animationTileX * animationTileY) - frame;
        }
        frame = (frame + animationStartFrame) % (animationTileX * animationTileY);
        // C# % keeps the sign of the dividend, so a negative animationStartFrame can leave a
        // negative frame here. This clamp holds it in 0..tiles-1.
        frame = Mathf.Max(0, Mathf.Min((animationTileX * animationTileY) - 1, frame));
        Vector2 tileSize = new Vector2(1.0f/(float)animationTileX, 1.0f/(float)animationTileY);
        int tileX = frame % animationTileX;
        int tileY = (int)(frame/(float)animationTileX);
        // Rows are counted from the top while UV origin is at the bottom, hence the flip. For a 4
        // by 2 sheet, frame 7 gives offset (0.75, 0) and frame 0 gives (0, 0.5).
        Vector2 tileOffset = new Vector2(tileX * tileSize.x, 1.0f - tileSize.y - (tileY * tileSize.y));
        // AnimateTexture runs after ScrollTexture and both write the _MainTex offset. While
        // animation is active its tile offset replaces the scroll offset, and its tile scale
        // replaces the scale set in DrawLine.
        line.material.SetTextureOffset("_MainTex", tileOffset);
        line.material.SetTextureScale("_MainTex", tileSize);
    }
	
	
	
	/// <summary>
	/// Scale alpha values of line
	/// </summary>
    public void SetAlphaScale(float scale)
	{
		if (line == null)
        {
			return;
		}
		
		// The configured colours are passed on every call, not the current ones.
		line.ScaleAlpha(scale, lineStartColor, lineEndColor);
	}
}
