/*
 * When spawned from its JSON data, shows progress across three goal tiers: it hides every tier
 * marker, picks the first tier whose goal the earned amount hasn't reached, and lights the markers
 * before it. Below the top tier, the reward panel shows that tier's goal and rewards; otherwise a
 * completed label replaces the panel.
 */
using PlayerIOClient;
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
[AddComponentMenu("")]
public class ElementGoals : PoolJson
{
	[DefaultNameField][JsonDataField] public QUALARAText textGoalTitle;
	[JsonDataField] public QUALARAText textGoalDescription;
	[JsonDataField("new int[3]")][HideInInspector] public int[] diamondReward;
	[JsonDataField("new int[3]")][HideInInspector] public int[] ExpReward;
	internal int amountEarned = 3000;
	[JsonDataField("new int[3]")][HideInInspector] public int[] goalAmount;
	public QUALARAImage[] goalCompleted = new QUALARAImage[3];
	public GameObject panelRewards;
	public GameObject textGoalComplete;
	public QUALARAText textDiamondReward;
	public QUALARAText textExpReward;
	public QUALARAText textGoalAmount;
	internal int num;
	
	
	public override void OnJsonSpawn()
	{

		for (int iCounter = 0; iCounter < 3; iCounter++)
		{
			goalCompleted[iCounter].gameObject.SetActive(false);
		}
		textGoalComplete.SetActive(false);
		// For example, 3000 earned against goals of 1000, 5000 and 9000 fails the first check and
		// passes the second, so num is 1.
		if (amountEarned < goalAmount[0])
		{
			num = 0;
		}
		else if (amountEarned < goalAmount[1])
		{
			num = 1;
		}
		else if (amountEarned < goalAmount[2])
		{
			num = 2;
		}
		else
		{
			num = 3;
		}
		for (int iCounter = 0; iCounter < num; iCounter++)
		{
			goalCompleted[iCounter].gameObject.SetActive(true);
		}
		// A num of 3 would index past the three-entry arrays, so rewards are read only below it.
		if (num < 3)
		{
			panelRewards.SetActive(true);
			textGoalAmount.SetText(GlobalLocalizedStringData.instance.Goal_Amount_Earned, amountEarned.ToString(), goalAmount[num].ToString());
			textGoalDescription.UpdateText(goalAmount[num].ToString());
			textDiamondReward.SetUnlocalizedText(diamondReward[num].ToString());
			textExpReward.SetUnlocalizedText(ExpReward[num].ToString());
		}
		else
		{
			panelRewards.SetActive(false);
			textGoalComplete.SetActive(true);
		}

	}
	
	public override void OnDespawn()
	{
	}
}
