/*
 * Converts contacts on a body collider into reactions of the player's skater, found among its
 * ancestors in Awake. Every contact frame, enter or stay, puts the skater back at its last
 * position nudged along the normals, then bounces or bails it on a bonk-angle hit or turns it
 * toward a reflected heading on any other, and reports this collider to the board. Update zeroes
 * the body's own motion.
 */
using UnityEngine;

/// <summary>
/// A simple way to convert ragdoll collisions into skater collisions without having to split up and abstract all the different individual 
/// colliders and layers. We basically set up a bunch of rigibodied gameobjects inside the physics layers and have this script where mehod
/// calls and values are available for access by the "child" object.
/// </summary>
public class BodyCollision : MonoBehaviour
{
    Skater skater;
    public bool debug = false;

    private void Awake()
    {
        // Traverse parents until skater is found.
        Transform parent = transform.parent;
        // The loop steps up before its first check, so the direct parent is never tested; the
        // search starts at the grandparent.
        while (parent != null)
        {
            parent = parent.parent;
            if (parent != null && parent.GetComponent<Skater>())
            {
                skater = parent.GetComponent<Skater>();
                break;
            }
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        Vector3 norm = Vector3.zero;

        if (skater == null)
            return;

        if (skater != RaceManager.playerSkater)
            return;

        if (skater.board == null)
            return;

        for (int i = 0; i < coll.contacts.Length; i++)
        {
            norm += coll.contacts[i].normal;
            MathUtil.DrawCross(coll.contacts[i].point, Color.red);

            if (debug)
                GeneratedPlugin.DebugLog("body collision point " + coll.contacts[i].point);
        }

        // Uses the summed normals, so two contacts with normal (0, 1, 0) lift the skater 0.1 above
        // lastPos.
        skater.transform.position = skater.lastPos + (norm * 0.05f);

        Vector3 plVel = MathUtil.ProjectOntoPlane(skater.velNorm, skater.transform.up).normalized;
        Vector3 plNrm = MathUtil.ProjectOntoPlane(norm, skater.transform.up).normalized;
        // Averaging after the projections changes nothing for plNrm, which is normalized; the
        // averaged norm feeds the later side check.
        norm /= (float)coll.contacts.Length;

        if (debug)
            GeneratedPlugin.DebugLog("temp skater body collision " + coll.collider.gameObject.name + " " + name + " norm " + norm + " vel " + skater.velocity);

        // Below board.bonkDot the hit counts as a bonk: bounce if slow enough, otherwise bail.
        if (Vector3.Dot(plVel, plNrm) < skater.board.bonkDot)
        {
            // Grounded, a bounce needs speed under bounceSpeed or under 0.1 s in the state;
            // airborne, under a third of it, e.g. under 3 when bounceSpeed is 9.
            if ((skater.groundSnapping && (skater.velocity.magnitude < skater.board.bounceSpeed || skater.locoTimer < 0.1f)) ||
                (!skater.groundSnapping && skater.velocity.magnitude < skater.board.bounceSpeed / 3f))
            {
                // Reverses and halves horizontal velocity: (10, -2, 4) becomes (-5, -2, -2),
                // vertical kept.
                Vector3 newVelocity = skater.velocity;
                newVelocity.x = -skater.velocity.x / 2.0f;
                newVelocity.z = -skater.velocity.z / 2.0f;

                Vector3 horizVelocity = newVelocity;
                horizVelocity.y = 0.0f;
                float horizVelocityMagnitude = horizVelocity.magnitude;
                // Each small component is scaled by its own direction times 0.2, e.g. x 0.1 alone
                // gives 0.1 × 1 × 0.2 = 0.02.
                if (horizVelocityMagnitude < 0.2f)
                {
                    newVelocity.x *= horizVelocity.normalized.x * 0.2f;
                    newVelocity.z *= horizVelocity.normalized.z * 0.2f;
                }

                newVelocity.y = skater.velocity.y;
                skater.velocity = newVelocity;
                skater.iBounce = true;

                if (debug)
                    GeneratedPlugin.DebugLog("body air bounce");
            }
            else
            {
                GeneratedPlugin.DebugLog("body bail because speed > bounce and hitting at bonk angle");
                skater.iBail = true;
            }
        }
        else
        {
            // A zero heading has no reflection or look rotation.
            if (plVel.magnitude > 0.0f)
            {
                skater.riding.turnCommitment = 0.0f;
                skater.facingSpeed = 0.0f;
                skater.pitchSpeed = 0.0f;

                Vector3 plRefl = Vector3.Reflect(plVel, plNrm);
                skater.transform.rotation = Quaternion.Lerp(                            // Reflect.
                    skater.transform.rotation, Quaternion.LookRotation(plRefl, skater.transform.up), 0.6f);
                skater.idealRotation = skater.transform.rotation;
                skater.board.transform.rotation = skater.boardBone.rotation;

                if (debug)
                    GeneratedPlugin.DebugLog("reflect " + skater.transform.rotation.eulerAngles + " reflect " + plRefl);

                // Upward vertical speed is halved; falling speed is kept.
                float gravInf = skater.velocity.y;
                if (gravInf > 0.0f)
                    gravInf /= 2.0f;

                // The whole speed, old vertical part included, is redirected along the new forward
                // before y is replaced.
                skater.velocity = skater.transform.rotation * Vector3.forward * skater.velocity.magnitude;                        // Decay.
                skater.velocity = new Vector3(skater.velocity.x, gravInf, skater.velocity.z);

                // Only normals with little component along the skater's right flag a reflect
                // reaction, back- or front-side by which side of this body they lie on.
                if (Mathf.Abs(Vector3.Dot(norm, skater.transform.right)) < skater.board.noReactReflectDot)
                {
                    if (Vector3.Dot(transform.right, norm) > 0.0f)
                        skater.iReflectBS = true;
                    else
                        skater.iReflectFS = true;
                }
            }
        }


        skater.board.SetBodyTerrain(collider);
    }

    void OnCollisionStay(Collision coll)
    {
        OnCollisionEnter(coll);
    }

    public void Update()
    {
        // To avoid random flinging and lack of movement due to motion vectors
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }
}
