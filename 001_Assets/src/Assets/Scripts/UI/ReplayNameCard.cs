/*
 * Shows a floating name card over a ghost skater during replay playback. On the first replay frame
 * that has no card, it spawns a pooled ScreenGhostNames and fills in the name, the country flag
 * and the rank. On later frames it places the card above the skater's head and hides it when the
 * skater is behind the camera or too far away.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayNameCard : MonoBehaviour
{
    public Transform nameCardTransform;
    internal ScreenGhostNames nameCardInstance;
    public float cardHeight = 1.2f;
    public float cardDepth = 7f;
    internal float maxVisDistance = 40f;

    Skater skater;

    List<SharedGameData.CompetitorBestTime> competitors;

    public void SetName(string name)
    {
    }
    
    public void Start()
    {
        skater = GetComponent<Skater>();

        // Squared once here, so Update can compare it with sqrMagnitude without a square root. 40
        // becomes 1600.
        maxVisDistance *= maxVisDistance;

    }

    void Update()
    {
	    if (skater.replay != null && skater.replay.runningFromReplay && nameCardInstance != null)
	    {
		    if(!gameObject.activeSelf)
		    {
                nameCardInstance.gameObject.SetActive(false);

			    return;
		    }

		    // The head point is projected to screen space by the main camera, then placed back
		    // into the world through the UI camera at the fixed cardDepth.
		    Vector3 worldPos = skater.headNode.position + Vector3.up * cardHeight;
		    Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);

		    Vector3 worldPosNormal = QUALARASystem.instance.camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cardDepth));

		    nameCardInstance.transform.position = worldPosNormal;

		    Vector3 skaterDiffVector = worldPos - Camera.main.transform.position;
		    Quaternion camRotation = Camera.main.transform.rotation;
		    
		    Vector3 camForward = camRotation * Vector3.forward;
		    // A negative projection on the camera's forward axis means the skater is behind the
		    // camera.
		    float dot = Vector3.Dot(skaterDiffVector, camForward);
		    if(dot < 0f)
		    {
			    // Behind Camera
                nameCardInstance.gameObject.SetActive(false);
		    }
		    else if(skaterDiffVector.sqrMagnitude <= maxVisDistance || !gameObject.activeSelf)
		    {
		        nameCardInstance.gameObject.SetActive(true);
		    }
		    else
		    {
			    // Out of view
                nameCardInstance.gameObject.SetActive(false);
		    }
	    }
	    else if(skater.replay != null && skater.replay.runningFromReplay)
	    {
		    competitors = CompetitionManager.GetCompetitorList();

		    var spawnData = PoolObject.Spawn("ScreenGhostNames");
		    nameCardInstance = spawnData.gameObject.GetComponent<ScreenGhostNames>();

            string unlocalizedName = skater.replay.replayData.name;
            if(unlocalizedName.StartsWith("simple"))
            {
                // Removes the six-character "simple" prefix from the shown name.
                unlocalizedName = skater.replay.replayData.name.Substring(6);
            }
		    
		    nameCardInstance.playerName.SetUnlocalizedText(unlocalizedName, false);

		    if(nameCardInstance.flag != null)
		    {
			    CountryEntry entry = LocaleManager.GetCountryEntry(skater.replay.replayData.countryId);
			    if(entry != null)
			    {
				    QUALARATextureAsset country = entry.CountryFlag.Get<QUALARATextureAsset>();
				    nameCardInstance.flag.SetImageTexture(country);
			    }
		    }

		    if(nameCardInstance.rank != null)
		    {
			    // Rank is the 1-based position of the replay's user in the competitor list. If the
			    // user is not in the list, the rank text is left unchanged.
			    int pos = 1;
			    foreach(SharedGameData.CompetitorBestTime comp in competitors)
			    {
				    if(skater.replay.replayData.userId == comp.playerId)
				    {
						nameCardInstance.rank.SetUnlocalizedText(pos.ToString(), false);
					    break;
				    }
				    ++pos;
			    }
		    }
	    }
    }
}
