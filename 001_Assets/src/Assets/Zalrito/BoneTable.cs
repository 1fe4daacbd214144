using System;
using UnityEngine;

// The plane that a mirror flips across.
public enum FlipAxis
{
	XY,
	XZ,
	YZ
}

// Pairs of left and right bones (a centre bone pairs with itself) and how each side mirrors onto the other.
[Serializable]
public class BoneTable
{
	[Serializable]
	public class BonePair
	{
		public string boneLeftPath;
		public string boneRightPath;
		public FlipAxis LeftToRightFlipRotation;
		public FlipAxis LeftToRightFlipPosition;
		public FlipAxis RightToLeftFlipRotation;
		public FlipAxis RightToLeftFlipPosition;

		[NonSerialized]
		public Transform BoneLeft;

		[NonSerialized]
		public Transform BoneRight;

		public BonePair Copy()
		{
			return (BonePair)MemberwiseClone();
		}
	}

	public string name;

	public BonePair[] bones = new BonePair[0];

	public BonePair this[int index]
	{
		get { return bones[index]; }
	}

	public int GetNumElements()
	{
		return bones.Length;
	}

	public BoneTable Clone()
	{
		BoneTable clone = new BoneTable();
		clone.name = name;
		clone.bones = new BonePair[bones.Length];
		for (int i = 0; i < bones.Length; i++)
		{
			clone.bones[i] = bones[i].Copy();
		}
		return clone;
	}

	// Looks the bones up by their paths below the animated object.
	public void SetBoneTransforms(Transform root)
	{
		for (int i = 0; i < bones.Length; i++)
		{
			bones[i].BoneLeft = root.Find(bones[i].boneLeftPath);
			bones[i].BoneRight = bones[i].boneRightPath == bones[i].boneLeftPath ? bones[i].BoneLeft : root.Find(bones[i].boneRightPath);
		}
	}
}
