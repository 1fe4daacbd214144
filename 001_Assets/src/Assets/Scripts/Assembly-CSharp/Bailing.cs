/*
 * Replaces a bailing skater with a ragdoll and handles the run-out and jump-out states. Bail hides
 * the skater's skinned meshes and calls ThrowDoll, which spawns a pooled doll, copies the skater's
 * mesh onto it, pairs bones by name, copies the pose and launches the rigidbodies. Recover shows
 * the skater, despawns the doll and repositions the player. HideDoll and UnHideDoll rely on a doll
 * already thrown.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bailing : MonoBehaviour
{
	public Transform doll;
	public Transform ragBoard;
	internal Transform dollInstance;
	private Transform dollHeadInstance;

	public float bounceMaxTime = 0.75f;
	public float runOutMinSpeed = 5.0f;
	internal Vector3 velocity;
	internal bool firstDollCreated = false;
	internal Skater skater;
	internal SkinnedMeshRenderer skaterMesh;
	private SkinnedMeshRenderer dollMesh;
	private Transform[] allDollBones;
	/// <summary>
	/// Parallel arrays: index i is the i-th name match, valid below numMatchingBones; dollBodies[i]
	/// is null when that bone has no Rigidbody.
	/// </summary>
	private Transform[] dollBones;
	private Transform[] myBones;
	private Rigidbody[] dollBodies;
	/// <summary>
	/// Maps each matched doll bone to the same-named skater transform, read by ThrowDoll to copy
	/// the pose.
	/// </summary>
	private Dictionary<Transform, Transform> boneMap;
	private int numMatchingBones = 0;
	private Vector3 bounceVector;

	public const float RESET_PLAYER_TIME = 1.0f;

	public void Cleanup()
	{

	}

	void Awake()
	{
		skater = GetComponent<Skater>();

		boneMap = new Dictionary<Transform, Transform>();
		dollBones = new Transform[64];
		dollBodies = new Rigidbody[64];
	}

	// Use this for initialization
	void Start()
	{
		firstDollCreated = false;

		if (skaterMesh == null)
			skaterMesh = GetComponentInChildren<SkinnedMeshRenderer>();
	}

	// Update is called once per frame
	void Update()
	{

	}


	private void CreateAndSetupDoll()
	{
		CreateDoll();

		// GetComponentsInChildren doesn't work with inactive objects
		dollMesh = dollInstance.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];

		myBones = GetComponentsInChildren<Transform>(true);

		// GetComponentsInChildren doesn't work with inactive objects
		allDollBones = dollInstance.gameObject.GetComponentsInChildren<Transform>(true);

		numMatchingBones = 0;
		for (int i = 0; i < allDollBones.Length; i++)
		{
			for (int j = 0; j < myBones.Length; j++)
			{
				// Every doll transform is compared with every skater transform by name; the guards
				// cap matches at 63 of the 64 slots and never match the last doll transform.
				if (allDollBones[i].name == myBones[j].name && numMatchingBones < dollBones.Length - 1 && i < allDollBones.Length - 1)
				{
					dollBones[numMatchingBones] = allDollBones[i];

					boneMap[dollBones[numMatchingBones]] = myBones[j];

					Rigidbody dollRigidbody = (Rigidbody)dollBones[numMatchingBones].GetComponent(typeof(Rigidbody));
					dollBodies[numMatchingBones] = dollRigidbody;
					if (dollRigidbody != null)
					{
						dollBodies[numMatchingBones].useGravity = true;
						dollBodies[numMatchingBones].isKinematic = false;
					}
					numMatchingBones++;
				}
			}
		}
	}

	/// <summary>
	/// Gives the spawned doll's root renderer the mesh, materials and light probe setting of the
	/// skater's renderers; every pass writes that same renderer, so the last skater renderer's
	/// values remain. Always returns true.
	/// </summary>
	public bool CreateDoll()
	{
		dollInstance = PoolObject.Spawn("skaterDoll", Vector3.zero, new Quaternion()).transform;

		// Copy renderer
		SkinnedMeshRenderer[] skinned = skater.GetComponentsInChildren<SkinnedMeshRenderer>(true);

		foreach (SkinnedMeshRenderer r in skinned)
		{
			SkinnedMeshRenderer smr = dollInstance.GetComponent<SkinnedMeshRenderer>();

			if (smr == null)
				smr = dollInstance.gameObject.AddComponent<SkinnedMeshRenderer>();

			if (smr != null)
			{
				smr.useLightProbes = r.useLightProbes;

				smr.sharedMaterials = r.sharedMaterials;

				smr.sharedMesh = r.sharedMesh;

				// Map bones to the newly instantiated transforms, to preserve inverse bind poses
				Transform[] newBones = new Transform[r.bones.Length];
				int boneCount = 0;
				// newBones keeps the order of r.bones so indices still fit the mesh's bind poses;
				// each slot takes the last same-named doll transform, or stays null if none
				// matches.
				foreach (Transform t in r.bones)
				{
					if (t == null)
						GeneratedPlugin.DebugLog("null bone");

					foreach (Transform transform in dollInstance.GetComponentsInChildren(typeof(Transform)))
					{
						if (transform.name == t.name)
							newBones[boneCount] = transform;
					}
					boneCount++;
				}
				smr.bones = newBones;
			}
		}

		return true;
	}


	/// <summary>
	/// Makes each doll bone with a Rigidbody ignore every enabled collider under this skater.
	/// </summary>
	private void TurnOffDollToBoardCollision()
	{
		Collider[] myColliders = GetComponentsInChildren<Collider>(true);

		for (int i = 0; i < numMatchingBones; i++)
		{
			if (dollBodies[i] != null)
			{
				foreach (Collider cs in myColliders)
				{
					if (cs.enabled)
						Physics.IgnoreCollision(cs, dollBones[i].collider);
				}
			}
		}
	}

	public void HideDoll()
	{
		dollMesh.enabled = false;

		for (int i = 0; i < dollBodies.Length; i++)
		{
			if (dollBodies[i] != null)
			{
				dollBodies[i].isKinematic = true;
				dollBodies[i].useGravity = false;
			}
		}

		// Renderers are disabled before deactivating, since this search without the
		// include-inactive flag skips inactive objects.
		SkinnedMeshRenderer[] smrs = dollInstance.GetComponentsInChildren<SkinnedMeshRenderer>();

		foreach (SkinnedMeshRenderer smr in smrs)
		{
			smr.enabled = false;
		}

		dollInstance.gameObject.SetActive(false);
	}

	public void HideBoard()
	{
	}

	public void UnHideDoll()
	{
		// Activate first so the renderer search below can see the doll's children.
		dollInstance.gameObject.SetActive(true);

		for (int i = 0; i < dollBodies.Length; i++)
		{
			if (dollBodies[i] != null)
			{
				dollBodies[i].useGravity = true;
				dollBodies[i].isKinematic = false;
			}
		}

		SkinnedMeshRenderer[] smrs = dollInstance.GetComponentsInChildren<SkinnedMeshRenderer>();

		foreach (SkinnedMeshRenderer smr in smrs)
			smr.enabled = true;

		dollMesh.enabled = true;
	}

	public void UnHideBoard()
	{
	}

	public void HideSkaterAndBoard()
	{
		SkinnedMeshRenderer[] smrs = GetComponentsInChildren<SkinnedMeshRenderer>();

		foreach (SkinnedMeshRenderer smr in smrs)
		{
			smr.enabled = false;
		}
	}

	public void RevealSkaterAndBoard()
	{
		SkinnedMeshRenderer[] smrs = GetComponentsInChildren<SkinnedMeshRenderer>();

		foreach (SkinnedMeshRenderer smr in smrs)
		{
			smr.enabled = true;
		}
	}


	public void ThrowDoll()
	{
		CreateAndSetupDoll();
		dollInstance.position = skater.myTransform.position;

		// Steps the skater back by one frame of travel, velocity times dT.
		skater.myTransform.position -= skater.velocity * skater.dT;

		for (int i = 0; i < numMatchingBones; i++)
		{
			dollBones[i].position = boneMap[dollBones[i]].position;
			dollBones[i].rotation = boneMap[dollBones[i]].rotation;
		}

		for (int i = 0; i < numMatchingBones; i++)
		{
			if (dollBodies[i] != null)
			{
				// Example: skater velocity (30, 0, 0) and board up (0, 1, 0) give (10, 1, 0);
				// ankle bones start at rest instead.
				dollBodies[i].velocity = skater.velocity / 3 + skater.board.myTransform.up;

				if (dollBones[i] == skater.ankleBoneL || dollBones[i] == skater.ankleBoneR)
					dollBodies[i].velocity = Vector3.zero;
			}
		}
	}

	public void Bail()
	{
		skater.riding.speedBoost = 0;
		skater.board.magicFactorOfGroundSnapping = 11.0f;
		skater.jumping.jumpLaunch = false;
		HideSkaterAndBoard();
		ThrowDoll();
	}

	public void Recover()
	{
		RevealSkaterAndBoard();

		dollInstance.GetComponent<PoolObject>().Despawn();

		// Only the player is moved: later runs teleport to the respawn point unless at the gate;
		// the first run goes to spawn point 0 with screens reset, a new HUD and state GET_READY.
		if (skater == RaceManager.playerSkater && !BaseGame.instance.firstRun && skater.lState != Skater.Loco.Gate)
		{
			RaceManager.instance.TeleportToRespawnPoint();
		}

		if (skater == RaceManager.playerSkater && BaseGame.instance.firstRun)
		{
			RaceManager.instance.SetSkaterAtSpawnPoint(RaceManager.playerSkater, 0);
			ScreenStack.Reset();
			RaceManager.instance.SpawnHud();
			RaceManager.instance.state = RaceManager.State.GET_READY;
			GeneratedPlugin.DebugLog("should be in State " + RaceManager.instance.state);
		}
	}

	public void Bounce()
	{

	}

	public void BounceUpdate()
	{
	}

	public void RunOutEnter()
	{
		// Keeps direction but lifts speed to runOutMinSpeed; a zero velocity stays zero, as its
		// normalized form is zero.
		if (skater.velocity.magnitude < runOutMinSpeed)
			skater.velocity = skater.velocity.normalized * runOutMinSpeed;
	}

	public void RunOutUpdate()
	{
		// Skips the first frame, until the previous frame was already RunningOut.
		if (skater.lastFrameLstate != Skater.Loco.RunningOut)
			return;

		Vector3 v = skater.velocity;

		if (!skater.iWheelCollided)
			v = MathUtil.ProjectOntoPlane(v, skater.board.groundNormal);


		// For the first 0.25 s speed is held at least runOutMinSpeed; after that it lerps toward
		// zero, e.g. dT 0.02 removes 2% per frame.
		if (skater.locoTimer < 0.25f)
		{
			if (v.magnitude < runOutMinSpeed)
				v = v.normalized * runOutMinSpeed;
		}
		else
		{
			v = Vector3.Lerp(v, Vector3.zero, skater.dT);
		}

		// Avoids a look rotation from a near-zero vector.
		if (v.magnitude > 0.1f)
		{
			skater.myTransform.rotation = Quaternion.LookRotation(v, skater.board.groundNormal);
			skater.idealRotation = skater.myTransform.rotation;
		}

		// Without wheel contact vertical speed is last frame's plus gravity times dT, not the
		// projected value.
		if (!skater.iWheelCollided)
			v.y = skater.velocity.y + skater.gravity * skater.dT;

		skater.velocity = v;
	}

	public void RunOutExit()
	{
		// Skipped when the run-out ends in another bail.
		if (skater.lState != Skater.Loco.Bailing)
			skater.Teleport(skater.myTransform.position, skater.myTransform.rotation, 0.0f);
	}

	public void JumpOutEnter()
	{
		// Thrust along the ground normal depends on crouch time.
		skater.velocity += skater.board.GetGroundNormal() * skater.jumping.JumpThrustFromCrouchTime();
		skater.jumping.stateVector = skater.board.GetGroundNormal();

		skater.jumping.TrajectoryPrediction(true, Vector3.zero);
		skater.jumping.OllieEnterCommon(false);
	}

	public void JumpOutUpdate()
	{
		skater.jumping.OllieUpdate();
	}

	public void JumpOutExit()
	{

	}

	/// <summary>
	/// Since this is a singleton responsible for the entire character and not just one mesh, exaggerate the cleanup.
	/// </summary>
	public void OnDestroy()
	{
		doll = null;
		ragBoard = null;
		dollInstance = null;
	}
}
