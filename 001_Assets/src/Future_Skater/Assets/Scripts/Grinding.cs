/*
 * Keeps the skater on a rail while grinding and handles getting onto a rail, leaving it and
 * jumping off it. GrindStart picks the grind trick from how the board's heading lines up with
 * grindVect and pulls the wheels in. Each frame, GrindRail snaps the position onto the line
 * through grindStartCorner along grindVect, rebuilds the speed along that line and refreshes the
 * target rotation. GrindExit undoes the wheel change and resets the rail's layer.
 * FindGrindAndAutoAssistJump predicts where a jump would land, searches nearby box and spline
 * rails for a target point and rewrites velocity into an arc that reaches it. Most state lives on
 * Skater behind the property wrappers, and grindStartCorner and grindObj are read here but never
 * assigned by this class.
 */
using UnityEngine;

public class Grinding : MonoBehaviour
{
    public bool debug = false;
    /// <summary>
    /// Used by GrindRail as the constant acceleration along the rail, in units per second squared;
    /// the default of -2 slows the skater down as the grind goes on.
    /// </summary>
    public float accelLevel1 = -2f;
    public float accelLevel100 = -0.5f;
    public float grindGripBufferLevel100 = 2.5f;
    public float grindGripBufferLevel1 = 1.5f;
    public float minSpeed = 2;
    public float dismountPopoffSpeed = 2;
    public float dismountPopUpSpeed = 3;
    /// <summary>
    /// Written by UpdateGrindAngle with the tilted rail rotation, while the untilted version goes
    /// to idealRotation.
    /// </summary>
    internal Quaternion originalRotation;

    internal GameObject grindObj;
    /// <summary>
    /// Origin of the rail line that PointFromCurrentRail projects onto, and the corner that
    /// FindBestPointOnBestEdgeOnBox matches to tell which edge of the current rail is in use.
    /// </summary>
    internal Vector3 grindStartCorner;
    /// <summary>
    /// Treated as a unit direction: PointFromCurrentRail and GrindRail use dot products with it as
    /// lengths and speeds.
    /// </summary>
    internal Vector3 grindVect;
    internal bool grindLeft;
    internal bool grindOn;
    internal bool grindJump;
    internal bool killGrinding;
    internal bool dismounted;
    internal bool wasFakey;
    internal bool ollieToGrind;
    internal bool curb;
    public float changingAngleRotLerpSpeed = 0.5f;
    internal int splineNumOnGrindObj = 1;
    float grindDuration = 0;
    public float assistAngle = 30;
    public float grindAssistMaxSide = 1;
    /// <summary>
    /// GrindStart multiplies each wheel's local z by this and GrindExit divides by it, so the calls
    /// must come in pairs and the value must not be zero; for example a wheel at z 0.4 moves to 0.3
    /// and back.
    /// </summary>
    public float wheelPullInMult = 0.75f;

    Skater skater;
    /// <summary>
    /// These wrappers forward to the Skater component, so every read and write here changes state
    /// that other skater components also see.
    /// </summary>
    private Vector3 velocity { get { return skater.velocity; } set { skater.velocity = value; } }
    private Quaternion idealRotation { get { return skater.idealRotation; } set { skater.idealRotation = value; } }
    private SkateBoard board { get { return skater.board; } set { skater.board = value; } }
    private Skater.TrickType trickType { get { return skater.trickType; } set { skater.trickType = value; } }
    private float timer { get { return skater.locoTimer; } set { skater.locoTimer = value; } }
    private float minTime { get { return skater.locoMinTime; } set { skater.locoMinTime = value; } }
    private float maxTime { get { return skater.locoMaxTime; } set { skater.locoMaxTime = value; } }
    private float dT { get { return skater.dT; } set { skater.dT = value; } }
    /// <summary>
    /// Stored on skater.riding with its sign flipped while riding fakey, so code here reads and
    /// writes it in a frame that mirrors when the skater is fakey.
    /// </summary>
    private float turnCommitment
    {
        get
        {
            if (skater.fakey)
                return -skater.riding.turnCommitment;
            else
                return skater.riding.turnCommitment;
        }
        set
        {
            if (skater.fakey)
                skater.riding.turnCommitment = -value;
            else
                skater.riding.turnCommitment = value;
        }
    }

    /// <summary>
    /// Set to locoMaxTime at the start of each auto-assist search.
    /// </summary>
    internal float noGravTime;

    void Awake()
    {
        // Every wrapper property dereferences this cached Skater, so none of them work before
        // Awake has run.
        skater = GetComponent<Skater>();
    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Called on entering a grind: clears turn commitment and the grind timer, records fakey,
    /// shortens the wheelbase and chooses the trick type.
    /// </summary>
    public void GrindStart()
    {
        ollieToGrind = (skater.lastFrameLstate == Skater.Loco.Ollie);
        turnCommitment = 0;
        grindDuration = 0;
        wasFakey = skater.fakey;
        // Skiers always leave this with fakey false; anyone else keeps their fakey value, and
        // wasFakey holds the value from before the change.
        skater.fakey &= !skater.isSkier;
        GeneratedPlugin.DebugLog("grind enter wasfakey " + wasFakey);
        for (int i = 0; i < board.wheel.Length; ++i)
        {
            Vector3 locV = board.wheel[i].transform.localPosition;
            locV.z *= wheelPullInMult;
            board.wheel[i].transform.localPosition = locV;
        }
        // Flattening both board axes and the rail direction before taking dot products lets a
        // sloped rail or a tilted board still compare by heading alone.
        skater.idealRotLerpSpeed = 2f;
        Vector3 boardForward = board.transform.forward;
        boardForward.y = 0;
        boardForward = boardForward.normalized;
        Vector3 boardRight = board.transform.right;
        boardRight.y = 0;
        boardRight = boardRight.normalized;
        Vector3 vect = grindVect;
        vect.y = 0;
        vect = vect.normalized;
        float dotF = Vector3.Dot(boardForward, vect);
        float dotR = Vector3.Dot(boardRight, vect);
        // A dotF of 0.98 or more means the board points within about 11.5 degrees of the rail,
        // giving a 50-50 whose side comes from dotR and swaps when fakey; -0.98 or less gives the
        // reversed forms; anything between, and every skier, gets a board slide. For example a
        // rail at right angles to the board gives dotF 0 and dotR ±1, so dotR of +1 selects
        // BoardSlideFront.
        if (!skater.isSkier && dotF >= 0.98f)
        {
            if (dotR > 0.00f)
                trickType = wasFakey ? Skater.TrickType.Grind50Frontside : Skater.TrickType.Grind50Backside;
            else
                trickType = wasFakey ? Skater.TrickType.Grind50Backside : Skater.TrickType.Grind50Frontside;
        }
        else if (!skater.isSkier && dotF < -0.98f)
        {
            if (dotR > 0.00f)
                trickType = Skater.TrickType.Grind50FrontsideReversed;
            else
                trickType = Skater.TrickType.Grind50BacksideReversed;
        }
        else
            if (dotR < 0.00f)
            {
                trickType = Skater.TrickType.BoardSlideBack;
            }
            else if (dotR >= 0.00f)
            {
                trickType = Skater.TrickType.BoardSlideFront;
            }
    }

    /// <summary>
    /// Undoes GrindStart: clears wasFakey, puts the grind object back on the Default layer and
    /// divides the wheel positions back out.
    /// </summary>
    public void GrindExit()
    {
        wasFakey = false;
        if (skater.grindObj == null) { GeneratedPlugin.DebugLog("lost grind object, probably left its layer incorrect"); }
        else skater.grindObj.layer = LayerMask.NameToLayer("Default");
        for (int i = 0; i < board.wheel.Length; ++i)
        {
            Vector3 locV = board.wheel[i].transform.localPosition;
            locV.z /= wheelPullInMult;
            board.wheel[i].transform.localPosition = locV;
        }
    }

    /// <summary>
    /// Stores the leaning rail rotation in originalRotation and the yaw-only rotation along
    /// grindVect in idealRotation.
    /// </summary>
    public void UpdateGrindAngle()
    {
        Quaternion ideal;
        originalRotation = GetRotationFromVectAndBalance(0, out ideal);
        idealRotation = ideal;
    }

    public float balanceAngle = 0;
    /// <summary>
    /// Builds the rotation for riding along grindVect. ideal always looks along the rail with world
    /// up. The returned rotation uses the board's ground normal as up while grindOn, and otherwise
    /// tilts up by 25 degrees about the rail, with the sign set by grindLeft.
    /// </summary>
    public Quaternion GetRotationFromVectAndBalance(float balance, out Quaternion ideal)
    {
        // These crosses give an up vector perpendicular to the rail in its vertical plane; for
        // grindVect (0,0,1), righ is (1,0,0) and up is (0,1,0).
        Vector3 righ = Vector3.Cross(Vector3.up, grindVect);
        Vector3 up = Vector3.Cross(grindVect, righ);
        righ = Vector3.Cross(up, grindVect);

        ideal = Quaternion.identity;
        balanceAngle = 0;
        // A zero rail direction is swapped for the skater's forward so LookRotation always gets a
        // nonzero direction.
        if (grindVect == Vector3.zero)
            grindVect = transform.forward;
        ideal = Quaternion.LookRotation(grindVect, Vector3.up);
        if (grindOn)
        {
            return Quaternion.LookRotation(grindVect, board.groundNormal); ;
        }
        else
        {
            if (grindLeft)
                balanceAngle = 50f / 2f;
            else
                balanceAngle = -50f / 2f;
            return Quaternion.LookRotation(grindVect, Quaternion.AngleAxis(balanceAngle, grindVect) * up); ;
        }
    }
    /// <summary>
    /// Projects a point onto the infinite line through grindStartCorner along grindVect, then lifts
    /// it 0.02 along the board's up. For corner (0,1,0), direction (1,0,0) and point (3,1.5,2), the
    /// dot is 3, so the result is (3,1,0) plus the lift. A zero grindVect returns the origin.
    /// </summary>
    public Vector3 PointFromCurrentRail(Vector3 point)
    {
        if (grindVect == Vector3.zero)
            return Vector3.zero;
        Vector3 invec = (point - grindStartCorner);
        float dis = Vector3.Dot(invec, grindVect);
        return grindStartCorner + dis*grindVect + board.transform.up*0.02f;
    }
    /// <summary>
    /// Per-frame grind step, skipped during replay playback so recorded positions are not
    /// overwritten.
    /// </summary>
    public void GrindRail(GameObject obj)
    {
        if (skater.replay.runningFromReplay)
            return;
        float accel = accelLevel1;
        transform.position = PointFromCurrentRail(transform.position);
        //Only speed you're moving towards the grind vector
        float speed = Vector3.Dot(velocity, grindVect);
        // Averaging the full speed with the along-rail part keeps some of the off-rail momentum.
        // For example, a speed of 6 with 4 along the rail gives 5, and an accel of -2 with dT 0.02
        // leaves 4.96 along grindVect.
        float avgSpeed = (velocity.magnitude + speed)/2;
        //acceleration is down the grind vect
        avgSpeed += accel * skater.dT;
        velocity = grindVect * avgSpeed;
        grindDuration += skater.dT;
        UpdateGrindAngle();
    }
    /// <summary>
    /// Predicts where the skater will be after locoMaxTime seconds of jumping. It looks for rail
    /// points within that distance and, if one is found, replaces velocity with a ballistic
    /// velocity that lands on it. It returns true whenever any rail candidate passed, and false
    /// when horizontal speed is zero.
    /// </summary>
    public bool FindGrindAndAutoAssistJump(bool avoidCurrent)
    {
        noGravTime = skater.locoMaxTime;
        bool assist = false;
        Vector3 targetPoint = Vector3.zero;
        float bestDot = 0;
        float range = skater.locoMaxTime;
        Vector3 predThrust = board.GetGroundNormal() * skater.jumping.JumpThrustFromCrouchTime() * range;
        // floatTime is the time to the top of the arc, capped at range. With velocity.y 4.9 and
        // originalGravity -9.8 it is 0.5, and predictGravity becomes 2.45 - 1.225 = 1.225, the
        // height of the apex.
        float floatTime = Mathf.Min(Mathf.Max(0, -velocity.y / skater.originalGravity), range);
        float predictGravity = (velocity.y * floatTime + 0.5f * skater.originalGravity * floatTime * floatTime);
        if (skater.jumping.floatRampJumps)
        {
            predictGravity = range * velocity.y;
            floatTime = 0;
        }
        if (predictGravity < 0)
            predictGravity = 0;
        Vector3 predVel = velocity * range;
        predVel.y = 0;
        Vector3 point = transform.position + predThrust + predictGravity * Vector3.up + predVel;
        if (debug)
            MathUtil.DrawCross(point, Color.blue);
        Vector3 posDelta = point - transform.position;
        float dis = posDelta.magnitude;

        // The search sphere's radius is the distance to the predicted point, and mask 1 limits the
        // overlap to layer 0.
        Collider[] cols = Physics.OverlapSphere(transform.position, dis, 1);
        foreach (Collider col in cols)
        {
            Vector3 test = Vector3.zero;
            if (FindBestPointOnBestEdgeOnBestCollider(col.gameObject, out test, point, transform.position, avoidCurrent))
            {
                Vector3 diff = test - transform.position;
                // Among passing candidates the one best aligned with the velocity direction
                // becomes the target; because bestDot starts at 0, only a candidate ahead of the
                // skater can replace targetPoint.
                float dot = Vector3.Dot(diff.normalized, skater.velNorm);
                if (dot > bestDot)
                {
                    bestDot = dot;
                    targetPoint = test;
                }
                assist = true;
            }
        }
        if (assist)
        {
            posDelta = targetPoint - transform.position;
            float curHeight = posDelta.y;

            //h = vy - .5 g t^2, solve for t
            Vector3 vel = velocity;
            vel.y = 0;
            float speed = vel.magnitude;
            if (speed <= 0f)
                return false;
            posDelta.y = 0;
            vel = posDelta.normalized * speed;
            // Flight time comes from horizontal distance over horizontal speed, and vertical speed
            // is solved from h = vy t + 0.5 g t². For example, 3 m at 6 m/s gives t 0.5; a height
            // of 0.5 with gravity -9.8 gives vy 1 + 2.45 = 3.45.
            float time = posDelta.magnitude/speed;
            skater.noGravity = false;
            vel.y = curHeight / time - 0.5f * skater.gravity * time;
            // Removes this frame's gravity in advance, so the step that applies gravity this frame
            // does not pull the arc below the target.
            vel.y -= skater.gravity * skater.dT;// just account for this frames gravity for a change
            // The jumping component gets both the velocity before the assist and the change the
            // assist added.
            skater.jumping.preJumpVel = velocity;
            skater.jumping.addedJumpVel = vel - velocity;
            if (debug)
                GeneratedPlugin.DebugLog("Auto Assist vel " + vel + " from " + velocity + " point " + targetPoint + " me " + transform.position + " timeToImpact " + time);
            velocity = vel;
        }
        return assist;
    }
    /// <summary>
    /// Searches every box collider and spline rail on a rail-tagged object. A candidate must lie
    /// below the sweet spot and no lower than the skater, and either lie within grindAssistMaxSide
    /// of the skater's velocity line or pass the dot test. bestDot stays 0, so each later candidate
    /// with a non-negative dot overwrites the earlier one.
    /// </summary>
    public bool FindBestPointOnBestEdgeOnBestCollider(GameObject obj, out Vector3 bestPoint, Vector3 sweetSpot, Vector3 currentPos, bool avoidCurrent)
    {
        bestPoint = Vector3.zero;
        if (!TagComponent.IsRail(obj))
            return false;
        if (debug) GeneratedPlugin.DebugLog("found a rail to test for autoassist " + obj.name + obj.transform.position);
        bool didOnce = false;
        BoxCollider[] boxes = obj.GetComponents<BoxCollider>();
        Vector3 contestant;
        float bestDot = 0;
        for (int i = 0; i < boxes.Length; i++)
        {
            if (FindBestPointOnBestEdgeOnBox(boxes[i], out contestant, sweetSpot, currentPos, avoidCurrent))
                if (contestant.y < sweetSpot.y)
                {
                    if (contestant.y >= transform.position.y)
                    {
                        Vector3 contDiff = contestant - transform.position;
                        Vector3 vDNorm = skater.velNorm;
                        // thisLat is the foot of the candidate on the velocity line, so lat is the
                        // candidate's offset from that line. With the skater at the origin moving
                        // along (0,0,1) and a candidate at (0.5,1,3), lat is (0.5,1,0), about 1.12
                        // long, which fails a side limit of 1.
                        Vector3 thisLat = transform.position + vDNorm * Vector3.Dot(contDiff, vDNorm);
                        Vector3 lat = contestant - thisLat;;
                        float dot = Vector3.Dot(contDiff.normalized, vDNorm);
                        if (lat.magnitude < grindAssistMaxSide || dot > assistAngle)
                        {
                            if (dot >= bestDot)
                            {
                                bestPoint = contestant;
                                didOnce = true;
                            }
                        }
                    }
                }
        }
        SplineRail[] splines = obj.GetComponents<SplineRail>();
        for (int i = 0; i < splines.Length; i++)
        {
            if (FindBestPointOnBestEdgeOnSpline(splines[i], out contestant, sweetSpot, currentPos, avoidCurrent))
            {
                if (contestant.y < sweetSpot.y)
                {
                    if (contestant.y >= transform.position.y)
                    {
                        Vector3 contDiff = contestant - transform.position;
                        Vector3 vDNorm = skater.velNorm;
                        Vector3 thisLat = transform.position + vDNorm * Vector3.Dot(contDiff, vDNorm);
                        Vector3 lat = contestant - thisLat;;
                        float dot = Vector3.Dot(contDiff.normalized, vDNorm);
                        if (lat.magnitude < grindAssistMaxSide || dot > assistAngle)
                        {
                            if (dot >= bestDot)
                            {
                                bestPoint = contestant;
                                didOnce = true;
                                if (debug)
                                    GeneratedPlugin.DebugLog("auto-assistgood ");
                            }
                        }
                        else
                        {
                            if (debug)
                                GeneratedPlugin.DebugLog("auto-assist failed because rail " + lat.magnitude + "m side and vel dot " + dot);
                            if (debug)
                                GeneratedPlugin.DebugLog("skater " + transform.position + " validPoint " + contestant + " sweetSpot " + sweetSpot);
                        }
                    }
                    else
                    {
                        if (debug)
                            GeneratedPlugin.DebugLog("auto-assist failed because valid point too high or low");
                        if (debug)
                            GeneratedPlugin.DebugLog("skater " + transform.position + " sweetSpot " + sweetSpot);
                    }
                }
                else
                {
                    if (debug)
                        GeneratedPlugin.DebugLog("auto-assist failed because valid point too high or low");
                    if (debug)
                        GeneratedPlugin.DebugLog("skater " + transform.position + " sweetSpot " + sweetSpot);
                }
            }
            else
            {
                if (debug)
                    GeneratedPlugin.DebugLog("auto-assist failed because no spline point found");
                if (debug)
                    GeneratedPlugin.DebugLog("skater " + transform.position + " sweetSpot " + sweetSpot);
            }
        }
        return didOnce;
    }
    /// <summary>
    /// Works in the collider's local space. f1, f2, e1 and e2 are the four top corners: f1 to f2 is
    /// the +z edge, e2 to e1 the -z edge, e2 to f1 the -x edge and e1 to f2 the +x edge. The larger
    /// local velocity axis picks the pair of edges parallel to the motion, and speed below minSpeed
    /// on that axis rejects the box.
    /// </summary>
    public bool FindBestPointOnBestEdgeOnBox(BoxCollider rail, out Vector3 bestPoint, Vector3 sweetSpot, Vector3 currentPos, bool avoidCurrent)
    {
        bestPoint = Vector3.zero;
        Vector3 size = rail.size;
        Vector3 center = rail.center;
        Vector3 f1 = center + size / 2;
        f1.x -= size.x;
        Vector3 f2 = center + size / 2;
        Vector3 e1 = center + size / 2;
        e1.z -= size.z;
        Vector3 e2 = center - size / 2;
        e2.y += size.y;
        Vector3 newVel = rail.transform.InverseTransformDirection(velocity);
        Vector3 newPos = rail.transform.InverseTransformPoint(transform.position);
        sweetSpot = rail.transform.InverseTransformPoint(sweetSpot);
        bool didOnce = false;

        // The side of the local origin the skater is on picks which of the two edges to test, and
        // the order of the endpoints follows the direction of travel.
        if (Mathf.Abs(newVel.x) > Mathf.Abs(newVel.z))
        {
            if (Mathf.Abs(newVel.x) < minSpeed)
                return false;
            if (newVel.x > 0)
            {
                // When avoidCurrent is set on the rail already being ground, the edge opposite the
                // one whose corner matches grindStartCorner is tested instead. The match uses
                // Unity's Vector3 equality, which has a tiny tolerance; if neither corner matches,
                // nothing is tested and false is returned.
                if (rail.gameObject == grindObj && avoidCurrent)
                {
                    if (grindStartCorner == rail.transform.TransformPoint(f1))
                    {
                        didOnce = FindBestPointOnSegment(e2, e1, out bestPoint, sweetSpot);
                    }
                    else if (grindStartCorner == rail.transform.TransformPoint(e2))
                    {
                        didOnce = FindBestPointOnSegment(f1, f2, out bestPoint, sweetSpot);
                    }
                }
                else if(newPos.z > 0)
                    didOnce = FindBestPointOnSegment(f1, f2, out bestPoint, sweetSpot);
                else didOnce = FindBestPointOnSegment(e2, e1, out bestPoint, sweetSpot);
            }
            else
            {
                if (rail.gameObject == grindObj && avoidCurrent)
                {
                    if (grindStartCorner == rail.transform.TransformPoint(f2))
                    {
                        didOnce = FindBestPointOnSegment(e1, e2, out bestPoint, sweetSpot);
                    }
                    else if (grindStartCorner == rail.transform.TransformPoint(e1))
                    {
                        didOnce = FindBestPointOnSegment(f2, f1, out bestPoint, sweetSpot);
                    }
                }
                else if (newPos.z > 0)
                    didOnce = FindBestPointOnSegment(f2, f1, out bestPoint, sweetSpot);
                else didOnce = FindBestPointOnSegment(e1, e2, out bestPoint, sweetSpot);
            }
        }
        else
        {
            if (Mathf.Abs(newVel.z) < minSpeed)
                return false;
            
            if (newVel.z > 0)
            {
                if (rail.gameObject == grindObj && avoidCurrent)
                {
                    if (grindStartCorner == rail.transform.TransformPoint(e2))
                    {
                        didOnce = FindBestPointOnSegment(e1, f2, out bestPoint, sweetSpot);
                    }
                    else if (grindStartCorner == rail.transform.TransformPoint(e1))
                    {
                        didOnce = FindBestPointOnSegment(e2, f1, out bestPoint, sweetSpot);
                    }
                }
                else if (newPos.x < 0)
                    didOnce = FindBestPointOnSegment(e2, f1, out bestPoint, sweetSpot);
                else didOnce = FindBestPointOnSegment(e1, f2, out bestPoint, sweetSpot);
            }
            else
            {
                if (rail.gameObject == grindObj && avoidCurrent)
                {
                    if (grindStartCorner == rail.transform.TransformPoint(f1))
                    {
                        didOnce = FindBestPointOnSegment(f2, e1, out bestPoint, sweetSpot);
                    }
                    else if (grindStartCorner == rail.transform.TransformPoint(f2))
                    {
                        didOnce = FindBestPointOnSegment(f1, e2, out bestPoint, sweetSpot);
                    }
                }
                else if (newPos.x < 0)
                    didOnce = FindBestPointOnSegment(f1, e2, out bestPoint, sweetSpot);
                else didOnce = FindBestPointOnSegment(f2, e1, out bestPoint, sweetSpot);
            }
        }
        // The result is converted back to world space only on success, so a miss leaves the zero
        // vector.
        if (didOnce)
            bestPoint = rail.transform.TransformPoint(bestPoint);
        return didOnce;
    }

    /// <summary>
    /// Keeps whichever point better matches the velocity direction; a zero bestPoint means none has
    /// been chosen yet. A contestant within 0.05 of the best dot also wins if it is closer. For
    /// example, a best dot of 0.90 at 4 m loses to 0.87 at 2 m.
    /// </summary>
    Vector3 SetBestPoint(Vector3 bestPoint, Vector3 contestant)
    {
        if (debug)
            MathUtil.DrawCross(contestant, Color.red);
        if (bestPoint == Vector3.zero)
            return contestant;
        Vector3 bestDiff = bestPoint - transform.position;
        Vector3 contDiff = contestant - transform.position;
        float contDot = Vector3.Dot(contDiff.normalized, skater.velNorm);
        float bestDot = Vector3.Dot(bestDiff.normalized, skater.velNorm);
        //dot loses significance with close distance... so we check for a close distance match.
        if (contDot > bestDot)
            bestPoint = contestant;
        else if (contDot > bestDot - 0.05f && contDiff.magnitude < bestDiff.magnitude)
            bestPoint = contestant;
        return bestPoint;
    }
    /// <summary>
    /// Tests the spline segments around the point closest to the sweet spot and keeps the best
    /// projection through SetBestPoint.
    /// </summary>
    public bool FindBestPointOnBestEdgeOnSpline(SplineRail rail, out Vector3 bestPoint, Vector3 sweetSpot, Vector3 currentPos, bool avoidCurrent)
    {
        bool didOnce = false;
        bestPoint = Vector3.zero;

        Vector3 contestant = Vector3.zero;
        int closestIndex;

        // go is the flat offset from the skater to the predicted point, and it is compared with
        // the distance to the nearest spline point.
        Vector3 go = sweetSpot - currentPos;
        go.y = 0;
        for (int j = 0; j < 1; j++) {
            int index = rail.GetClosestIndex(sweetSpot, out closestIndex);
            float len1 = (rail.points[index] - currentPos).magnitude;
            float len2 = go.magnitude;
            if (len2 > len1)
            {
                // currentPos is now thought to be past the endpoint of the rail.
                return false;
            }

                for (int i = 0; i < 2; ++i)
                {
                    //special cases for first and last points
                    if (index == 0 || rail.points.Length < 3)
                    {
                        // For the first point, or for splines with fewer than three points, only
                        // the first segment can hold the answer; the last point uses only the last
                        // segment.
                        didOnce = FindBestPointOnSegment(rail.points[0], rail.points[1], out contestant, sweetSpot);
                        bestPoint = SetBestPoint(bestPoint, contestant);
                    }
                    else if (index == rail.points.Length - 1)
                    {
                        didOnce = FindBestPointOnSegment(rail.points[rail.points.Length - 1], rail.points[rail.points.Length - 2], out contestant, sweetSpot);
                        bestPoint = SetBestPoint(bestPoint, contestant);
                    }
                    else
                    {
                        Vector3 best = Vector3.zero;
                        Vector3 more = Vector3.zero;
                        FindBestPointOnSegment(rail.points[index], rail.points[index - 1], out best, sweetSpot);
                        FindBestPointOnSegment(rail.points[index], rail.points[index + 1], out more, sweetSpot);
                        // A zero vector stands for no hit here and in SetBestPoint, so a
                        // projection that lands exactly on the world origin counts as a miss.
                        if (best == Vector3.zero && more == Vector3.zero)
                            didOnce = false;
                        else didOnce = true;

                        if (didOnce)
                        {
                            if (best == Vector3.zero)
                                bestPoint = SetBestPoint(bestPoint, more);
                            else if (more == Vector3.zero)
                                bestPoint = SetBestPoint(bestPoint, best);
                            else if ((sweetSpot - best).magnitude > (sweetSpot - more).magnitude)
                                bestPoint = SetBestPoint(bestPoint, more);
                            else
                                bestPoint = SetBestPoint(bestPoint, best);
                        }
                    }
                if (debug)
                    index = closestIndex;
                if (index  == -1) { break; }
                }

            if (j == 0) {
                // Moves the sweet spot forward by the flat offset after the pass.
                sweetSpot = sweetSpot + go;
            } else if (j == 1) {
                sweetSpot = sweetSpot - 2*go;
            }

        }
        if (didOnce && debug)
            MathUtil.DrawCross(bestPoint, Color.green);
        return didOnce;
    }

    /// <summary>
    /// Returns whatever MathUtil.ProjectPointOnSegment reports for projecting sweetSpot onto
    /// segment o to e, with the projected point in best.
    /// </summary>
    public bool FindBestPointOnSegment(Vector3 o, Vector3 e, out Vector3 best, Vector3 sweetSpot)
    {
        if (MathUtil.ProjectPointOnSegment(sweetSpot, o, e, out best))
            return true;
        return false;
    }

    /// <summary>
    /// Launches the skater off the rail. If a grind object exists and grind is held, velocity is
    /// pushed sideways perpendicular to the rail, sometimes with upward speed added. It then
    /// records the dismount state and runs the jump trajectory prediction.
    /// </summary>
    public void Dismount()
    {
        skater.jumping.jumpFromRamp = false;
        skater.grindJump = true;
        if (grindObj != null && skater.iGrind)
        {

            // For a rail along (0,0,1) this is (-1,0,0), so without popRight the skater goes
            // toward world -x; popRight flips it.
            Vector3 popDir = Vector3.Cross(grindVect, Vector3.up);
            bool popRight = false;
            // A commitment above 0.9 always pops right and one of -0.9 or below keeps the left
            // direction. Between those, right input pops right, as does no turn input while not
            // grinding on the left.
            if (turnCommitment > 0.9f)
                popRight = true;
            else if (turnCommitment > -0.9f)
            {
                if (skater.iRight) popRight = true;
                if (!skater.iLeft && !skater.iRight && !grindLeft) popRight = true;
            }

            if (skater.iWheelCollided && !grindLeft)
                popRight = true;
            if (popRight)
                popDir *= -1;

            // Upward speed is added on a curb, or when popping right from a left grind or left
            // from a grind that is not on the left.
            if (curb || (popRight && grindLeft || !popRight && !grindLeft))
                skater.velocity += Vector3.up * dismountPopUpSpeed;
            float spd = velocity.magnitude;

            // Slow riders get a flat sideways push; at or above four times dismountPopoffSpeed (8
            // with the defaults), a speed of 10 keeps about 9.66 and gains about 2.59 sideways.
            if (spd < 4*dismountPopoffSpeed)
                velocity += popDir * dismountPopoffSpeed;
            else
            {
                velocity *= 0.966f; // chop off 3.4% of your speed
                velocity += popDir * spd * 0.2588f; // move at 15 degrees in that direction
            }
        }
        // Holding grind with a turn marks the dismount; otherwise turn input is unlocked straight
        // away.
        if (skater.iGrind && (skater.iLeft || skater.iRight))
            dismounted = true;
        else
        {
            skater.noTurnInput = false;
        }
        // A failed prediction only logs; the velocity set above stays.
        if (skater.jumping.TrajectoryPrediction(false, Vector3.zero))
        {
            return;
        }
        GeneratedPlugin.DebugLog("jump trajectory failed");
    }
    /// <summary>
    /// Unlocks turn input once neither turn direction is held.
    /// </summary>
    public void DismountingUpdate()
    {
        if (!skater.iLeft && !skater.iRight)
        {
            skater.noTurnInput = false;
        }
    }
    public void DismountExit()
    {
	}

    /// <summary>
    /// Applies killGrinding to the grind input each frame. While grinding, it casts 0.1 m along the
    /// rail from about body height, stepped back one frame of motion, on layer 0, and flags a chest
    /// bounce on a hit.
    /// </summary>
    public void UpdateSenses()
    {
        if (killGrinding) skater.iGrind = false;

        if (skater.grindingState && Physics.Raycast(transform.position + transform.up - velocity * skater.dT, grindVect, 0.1f, 1))
        {
            skater.iChestBounce = true;
            if (debug) GeneratedPlugin.DebugLog("grinding chest coll");
        }
    }

    /// <summary>
    /// Clears all rotation speeds so the rail alone sets the heading, and lets a spin press move
    /// the turn commitment that Dismount reads.
    /// </summary>
    public void Turn()
    {
        skater.facingSpeed = 0;
        skater.pitchSpeed = 0;
        skater.rollSpeed = 0;
        float turnRate = 0.5f;

        if (skater.grindingState)
        {
            // The factor is locoTimer - 0.5 clamped to 0 to 3, so the rate stays 0 for the first
            // half second; at a locoTimer of 1.5 it is 0.5, and a curb multiplies it by 10.
            turnRate *= Mathf.Min(Mathf.Max(0, skater.locoTimer - 0.5f),3);
            if (curb)
                turnRate *= 10;
            if (skater.iSpinPressedThisState)
            {
                // Commitment moves 10 per second toward -1 or 1; at dT 0.02 that is 0.2 a frame,
                // so it passes Dismount's 0.9 threshold after five frames starting from zero.
                if (skater.iLeft && !skater.iRight)
                    turnCommitment = Mathf.Max(-1, turnCommitment - 10 * dT);
                else if (skater.iRight && !skater.iLeft)
                    turnCommitment = Mathf.Min(1,turnCommitment + 10 * dT);
            }
        }
    }
}
