/*
 * A rank component with static helpers that translate between a value and an index into the shared
 * ranks list. Each helper initializes the list first.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class Rank : BaseRank
{
	public override void OnJsonSpawn()
	{
	}

	public override void OnDespawn()
	{
	}

	/// <summary>
	/// Returns the first index whose rankLevel is at or below val, or -1 if there is none. With
	/// levels 100, 50 and 0, a value of 60 gives 1.
	/// </summary>
	public static int ConvertValueToRank(int val)
	{
		InitRanksList();
		for (int i = 0; i < ranksList.Count; i++)
		{
			if (val >= ranksList[i].rankLevel)
			{
				return i;
			}
		}
		return -1;
	}

	public static int ConvertRankToValue(int rank)
	{
		InitRanksList();
		if (rank >= 0 && rank < ranksList.Count)
		{
			return ranksList[rank].rankLevel;
		}
		return -1;
	}

	public static RankEntry GetRankEntryFromRankValue(int rankValue)
	{
		return GetRankEntryFromRankLevel(ConvertValueToRank(rankValue));
	}
}
