/*
 * Holds the current character's six stats, which are expected to be 1 to 100. It copies them from
 * the secure profile, turns them into 0 to 1 fractions, and uses trickiness to set the landing
 * thresholds that grade a trick percent into a reward multiplier. It also flips board UVs or swaps
 * board meshes for fakey, using renderers held in static lists. It works out whether the character
 * is a skier or a snowboarder from its renderer names, and rebuilds prefab skinned meshes onto
 * this character's bones.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grabs stats from the current character.
/// </summary>
[AddComponentMenu("Actor Components/Actor Stats")]
public class ActorStats : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Public constructor required by Unity for component creation.
    /// </summary>
    public ActorStats() { }
    /// <summary>
    /// Creates a singleton object.
    /// </summary>
    public static ActorStats instance
    {
        get { return Singleton<ActorStats>.instance; }
    }
    #endregion

    /// <summary>
    /// General stats from the character.
    /// </summary>
    public int acceleration = 1;
    public int speed = 1;
    public int edging = 1;
    public int spin = 1;
    public int stability = 1;
    public int trickiness = 1;

    /// <summary>
    /// Trick timing window (inverse granularity) for perfect landings.
    /// </summary>
    public float minPerfectWindow = 0.05f;
    public float maxPerfectWindow = 0.2f;

    /// <summary>
    /// Trick timing window (inverse granularity) for great landings.
    /// </summary>
    public float minGreatWindow = 0.2f;
    public float maxGreatWindow = 0.4f;

    /// <summary>
    /// Trick reward for great landings.
    /// </summary>
    public float percentForGreat = 0.8f;
    public float percentForGood = 0.5f;

	public ManagedEntryRef[] boardTrickRefs = new ManagedEntryRef[0];
	public ManagedEntryRef[] skiTrickRefs = new ManagedEntryRef[0];

    /// <summary>
    /// Slot item UIDs.
    /// </summary>
    private const int slot_skis = 944263104;
    private const int slot_snowboard = 922063207;

    /// <summary>
    /// Our character type.
    /// </summary>
    public enum PlayerType
    {
        Unknown,
        Skier,
        Snowboarder
    }

    public Transform characterToLoad;
    protected ActorBase actor;

    /// <summary>
    /// Grab stats from the actor.
    /// </summary>
    public void GrabProfileStats()
    {
        // If the game or the profile data is missing, the fields keep their previous values, which
        // start at 1.
        if (BaseGame.instance != null && BaseGame.MySecureProfileData != null)
        {
            // Each capped sum is truncated by the int cast, so 42.9 becomes 42.
            acceleration = (int)BaseGame.MySecureProfileData.stats.GetCappedSum(SharedGameData.Stat.Acceleration);
            speed = (int)BaseGame.MySecureProfileData.stats.GetCappedSum(SharedGameData.Stat.Speed);
            edging = (int)BaseGame.MySecureProfileData.stats.GetCappedSum(SharedGameData.Stat.Edging);
            spin = (int)BaseGame.MySecureProfileData.stats.GetCappedSum(SharedGameData.Stat.Spin);
            // The stability field is filled from the Reflexes stat, and trickiness is filled from
            // the Tricks stat.
            stability = (int)BaseGame.MySecureProfileData.stats.GetCappedSum(SharedGameData.Stat.Reflexes);
            trickiness = (int)BaseGame.MySecureProfileData.stats.GetCappedSum(SharedGameData.Stat.Tricks);
        }
    }

    public float GetAccelerationLerp()
    {
		if (acceleration < 1 || acceleration > 100)
		{
			GeneratedPlugin.DebugLogError("acceleration stat out of 1 to 100 range: "+acceleration);
		}
        // Out-of-range values are only logged, not clamped, so a stat of 150 returns 1.5. A stat
        // of 50 returns 0.5.
        return acceleration / 100.0f;
    }

    public float GetSpeedLerp()
    {
		if (speed < 1 || speed > 100)
		{
			GeneratedPlugin.DebugLogError("speed stat out of 1 to 100 range: "+speed);
		}
        return speed / 100.0f;
    }

    public float GetEdgingLerp()
    {
		if (edging < 1 || edging > 100)
		{
			GeneratedPlugin.DebugLogError("edging stat out of 1 to 100 range: "+edging);
		}
        return edging / 100.0f;
    }

    public float GetSpinLerp()
    {
		if (spin < 1 || spin > 100)
		{
			GeneratedPlugin.DebugLogError("spin stat out of 1 to 100 range: "+spin);
		}
        return spin / 100.0f;
    }

    public float GetStabilityLerp()
    {
		if (stability < 1 || stability > 100)
		{
			GeneratedPlugin.DebugLogError("stability stat out of 1 to 100 range: "+stability);
		}
        return stability / 100.0f;
    }

    public float GetTrickinessLerp()
    {
		if (trickiness < 1 || trickiness > 100)
		{
			GeneratedPlugin.DebugLogError("trickiness stat out of 1 to 100 range: "+trickiness);
		}
        return trickiness / 100.0f;
    }

    public float GetTrickPercentPerfect()
    {
        // The perfect window widens with trickiness, which lowers the threshold. With trickiness
        // 50, the lerp is 0.5 and the window is 0.05 + 0.15 * 0.5 = 0.125, so a landing percent
        // must exceed 0.875 to count as perfect.
        return 1 - (minPerfectWindow + (maxPerfectWindow - minPerfectWindow) * GetTrickinessLerp());
    }

    public float GetTrickPercentGreat()
    {
        // The great band sits directly below the perfect threshold. With trickiness 50, it is
        // 0.875 - 0.2 - 0.2 * 0.5 = 0.575.
        return GetTrickPercentPerfect() - minGreatWindow - (maxGreatWindow - minGreatWindow) * GetTrickinessLerp();
    }

    public float GetTrickPercentMod(float percent)
    {
        // All comparisons are strict, and both thresholds are recomputed on each call. With
        // trickiness 50, a percent of 0.9 gives 1, 0.7 gives 0.8, 0.3 gives 0.5, and 0 or below
        // gives 0.
        if (percent > GetTrickPercentPerfect())
            return 1;
        if (percent > GetTrickPercentGreat())
            return percentForGreat;
        if (percent > 0.0f)
            return percentForGood;

        return 0;
    }

    /// <summary>
    /// These three lists are parallel: index i in each refers to the same board renderer, its
    /// normal mesh and its fakey mesh.
    /// </summary>
    private static List<Mesh> mainMeshes = new List<Mesh>();
    /// <summary>
    /// A null entry here means the board has no alternate mesh, so fakey is shown by flipping the
    /// texture's V tiling instead.
    /// </summary>
    private static List<Mesh> altMeshes = new List<Mesh>();
    private static List<SkinnedMeshRenderer> boardMeshRenderers = new List<SkinnedMeshRenderer>();

    /// <summary>
    /// This value is shared by all boards, and only its y component is changed, between 1 and -1.
    /// </summary>
    internal static Vector2 boardUVTiling = new Vector2(1, 1);
    private static bool wasFakey = false;

    public static void UpdateUVTiling(bool isFakey)
    {
        // Nothing is done unless the stance changed. Because wasFakey starts false, a first call
        // with false does nothing.
        if (isFakey == wasFakey) return;

        for (int i = 0; i < boardMeshRenderers.Count; i++)
        {
            // A destroyed renderer compares equal to null in Unity. Its entries are removed from
            // all three lists, and i is stepped back so the element that shifted into this slot is
            // still visited.
            if (boardMeshRenderers[i] == null)
            {
                boardMeshRenderers.RemoveAt(i);
                mainMeshes.RemoveAt(i);
                altMeshes.RemoveAt(i);
                i--;
            }
            else
            {
                if (altMeshes[i] == null)
                {
                    boardUVTiling.y = isFakey ? -1 : 1;
                    boardMeshRenderers[i].material.SetTextureScale("_MainTex", boardUVTiling);
                }
                else
                {
                    // The board mesh is swapped for the stored alternate mesh rather than flipping
                    // the texture.
                    boardMeshRenderers[i].sharedMesh = isFakey ? altMeshes[i] : mainMeshes[i];
                }
            }
        }

        wasFakey = isFakey;
    }


    public PlayerType LoadAdditionalItems()
    {
        PlayerType type = PlayerType.Unknown;

        SkinnedMeshRenderer[] skinnedMeshRenders = GetComponentsInChildren<SkinnedMeshRenderer>();
        if (skinnedMeshRenders.Length > 0)
        {
            for (int i = 0; i < skinnedMeshRenders.Length; i++)
            {
                // Name matching only covers these two capitalisations. The first kind found
                // decides the type, and a later part of the other kind is logged but does not
                // change it. With no matching renderers, the result is Unknown.
                if (skinnedMeshRenders[i].name.Contains("Skis") || skinnedMeshRenders[i].name.Contains("skis"))
                {
                    if (type == PlayerType.Unknown)
                        type = PlayerType.Skier;
                    else if (type == PlayerType.Snowboarder)
                        GeneratedPlugin.DebugLogError("Ski and snowboard parts on same character!");
                }
                if (skinnedMeshRenders[i].name.Contains("Board") || skinnedMeshRenders[i].name.Contains("board"))
                {
                    if (type == PlayerType.Unknown)
                        type = PlayerType.Snowboarder;
                    else if (type == PlayerType.Skier)
                        GeneratedPlugin.DebugLogError("Ski and snowboard parts on same character!");
                }
            }
        }

        return type;
    }

    public void StripExtraMeshRenderers()
    {
        var skinnedMeshRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        // Starting at 1 keeps the first renderer returned by GetComponentsInChildren.
        // DestroyImmediate removes the others at once, and it also works outside play mode.
        for (var i = 1; i < skinnedMeshRenderers.Length; i++)
        {
            DestroyImmediate(skinnedMeshRenderers[i]);
        }
    }

    private void AddModel(AssetManagerRef skinRef, List<Material> materials, Transform[] transforms, List<Transform> bones)
    {
        // The prefab is looked up through the asset manager. A missing asset logs its reference
        // name and adds nothing.
        Object prefab = AssetManager.GetAsset<GameObject>(skinRef);
        if (prefab == null)
        {
            GeneratedPlugin.DebugLogError("MISSING PREFAB: " + skinRef.name);
            return;
        }

        AddModelFromPrefab(((GameObject)prefab).transform, materials, transforms, bones);
    }

    public void AddModelFromPrefab(Transform prefab, List<Material> materials, Transform[] transforms, List<Transform> bones)
    {
        if (prefab == null)
        {
            GeneratedPlugin.DebugLogError("NULL PREFAB");
            return;
        }

        // The clone is taken from the pool by the prefab's name, not from the prefab object
        // itself.
        Transform instancedClone = PoolObject.Spawn(prefab.name, Vector3.zero, new Quaternion()).transform;
        if (instancedClone == null)
        {
            GeneratedPlugin.DebugLogError("Failed to instantiate " + prefab.name);
            return;
        }

        GameObject go = instancedClone.gameObject;
        if (go == null)
            return;

        Component[] smrs = go.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
        if (smrs.Length == 0)
        {
            GeneratedPlugin.DebugLogError("Could not find skinned mesh renderer " + go.name);
            return;
        }

        foreach (SkinnedMeshRenderer smr in smrs)
        {
            // Materials from every renderer in the clone are appended to the caller's list, so the
            // list keeps growing across calls.
            materials.AddRange(smr.sharedMaterials);

            // Reassigning the parameter gives each renderer its own bone list, so the caller's
            // bones list is not filled here.
            bones = new List<Transform>();

            GameObject geometry = new GameObject("Merged Geometry: " + smr.name);
            SkinnedMeshRenderer newSmr = (SkinnedMeshRenderer)geometry.AddComponent(typeof(SkinnedMeshRenderer));
            newSmr.updateWhenOffscreen = true;
            newSmr.sharedMesh = smr.sharedMesh;
            newSmr.sharedMaterials = smr.sharedMaterials;
            // Parenting the merged geometry under this character keeps it after the spawned clone
            // is destroyed.
            geometry.transform.parent = gameObject.transform;

            // Each source bone is matched by name to the first transform with that name in the
            // character's transforms. Bones with no match are skipped, and the resulting order
            // follows the source renderer's bones.
            foreach (Transform smrBone in smr.bones)
            {
                foreach (Transform originalBone in transforms)
                {
                    if (originalBone.name == smrBone.name)
                    {
                        bones.Add(originalBone);
                        break;
                    }
                }
            }

            newSmr.bones = bones.ToArray();
        }
        // The clone is only destroyed in play mode; outside play mode it remains in the scene.
        if (Application.isPlaying) Destroy(go);
    }

    /// <summary>
    /// Since this is a singleton responsible for the entire character and not just one mesh, exaggerate the cleanup.
    /// </summary>
    public void OnDestroy()
    {
        // Clearing this reference drops the loaded character's transform along with this
        // component.
        characterToLoad = null;
    }
}
