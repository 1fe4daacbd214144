/*
 * Grid bounds that place the next list object in a columns-wide grid.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class QUALARAGridMultiBounds : QUALARAMultiBounds
{
	public float paddingColumn;

	public float paddingRow;

	public int columns = 2;

	public QUALARAGridMultiBounds()
	{
	}

	protected override Vector3 GetListObjectCenterPosition(Vector3 extents, bool isVertical)
	{
		this.Init();
		// count is the number of full rows and count1 the column the new object takes; 5 objects
		// in 2 columns give count 2, count1 1.
		int count = this.boundsObjects.Count / this.columns;
		int count1 = this.boundsObjects.Count % this.columns;
		Vector3 vector3 = this.trueBounds.extents;
		Vector3 vector31 = this.trueBounds.center;
		vector31.x = base.transform.position.x;
		float single = -extents.y - vector3.y;
		if (count > 0)
		{
			single = single - this.paddingRow;
		}
		// In a partly filled row the new object takes the y of that row's first object instead of
		// starting a row below.
		if (count1 > 0)
		{
			int num = count * this.columns;
			single = this.boundsObjects[num].localPosition.y + base.transform.position.y - vector31.y;
		}
		float single1 = (float)this.columns * (this.paddingColumn + extents.x * 2f);
		// With 2 columns, extents.x 1 and no padding, the row width is 4, so column 0 gets x -1
		// and column 1 gets x 1.
		float single2 = -single1 / 2f + (this.paddingColumn + extents.x * 2f) * (float)count1 + (this.paddingColumn + extents.x);
		float single3 = single;
		return vector31 + new Vector3(1f, (float)0, (float)0) * single2 / base.transform.lossyScale.x + new Vector3((float)0, 1f, (float)0) * single3 / base.transform.lossyScale.y;
	}
}
