/*
 * Builds the playfield grid. The spacing between the first two rails sets both rail height and
 * column width. Columns are laid out leftward from just inside the base edge to cover the
 * playfield width. Helpers snap world coordinates to the nearest rail or column and pick random
 * grid cells.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RailsMgr : GlobalBehaviour<RailsMgr>, IGlobal
{
    public const int RailsNum = 4;

    public float RailH;
    public float ColumnW;
    public float columnWHalf;

    public Rail[] Rails = new Rail[RailsNum];
    public float[] Columns;

	public int BarrierMaxColumn = -1;

    void Awake()
    {
        InitInstance();
    }

    protected override void InitSelf()
    {
        base.InitSelf();
        RailH = Mathf.Abs(Rails[1].Position - Rails[0].Position);
        ColumnW = RailH;
        columnWHalf = ColumnW / 2f;

		// Enough columns to cover the playfield, rounding up; width 9.5 with column width 1 gives
		// 10.
		int n = Mathf.CeilToInt(GlobalBehaviour<ScreenHelper>.Instance.PlayfieldWidth / ColumnW);

		Columns = new float[n];

		var pos = GlobalBehaviour<ScreenHelper>.Instance.EdgeBase - .5f;

		for (int i = 0; i < n; ++i)
		{
            // Column centres step leftward; with EdgeBase 10 and width 1 they sit at 9, 8, 7 and
            // so on.
            Columns[i] = pos - i * ColumnW - columnWHalf;
		}
	}
	
	void Start()
	{
	}

	public Vector3 GetRandomPos(System.Random rng)
	{
		// Random.Next excludes its upper bound, so only columns 0 to BarrierMaxColumn - 1 can be
		// picked.
		var x = Columns[rng.Next(0, BarrierMaxColumn)];
        var y = Rails[rng.Next(0, Rails.Length)].Position;
		var z = -y;
		return new Vector3(x, y, z);
	}

    public Vector3 GetRandomPos()
    {
        var x = Columns[UnityEngine.Random.Range(0, Columns.Length - 2)];
        var y = Rails[UnityEngine.Random.Range(0, Rails.Length)].Position;
        var z = -y;
        return new Vector3(x, y, z);
    }
    
	public float GetClosestRailPos(float y)
	{
		return Rails[GetClosestRailNum(y)].Position;
	}

	public float GetClosestColumnPos(float x)
	{
		return Columns[GetClosestColumnNum(x)];
	}

	public int GetClosestRailNum(float y)
	{
		// Returns the lowest index whose rail lies at or below y, else the last rail. For example,
		// positions 2, 1, 0, -1 with y = 0.5 give 2.
		int rail = RailsNum - 1;
		for (int i = RailsNum - 1; i >= 0; --i)
		{
			if(y >= Rails[i].Position)
			rail = i;
		}
		return rail;
	}

    public int GetClosestColumnNum(float x)
    {
        int num = 0;
        for (int i = 0; i < Columns.Length; ++i)
        {
            // Each column owns the half-open range (centre - half, centre + half]; an x outside
            // every range yields 0.
            if (x > Columns[i] - columnWHalf &&
                x <= Columns[i] + columnWHalf)
                num = i;
        }
        return num;
    }

    public bool Inited
	{
		get;
		set;
	}
}
