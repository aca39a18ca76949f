using System;
using System.Collections.Generic;
using UnityEngine;

/// The rail orders waves draw their rails from, and the seed of the waves.
[CreateAssetMenu(fileName = "UnitSequences", menuName = "ValraFen/UnitSequences")]
public class UnitSequences : ScriptableObject
{
	public int Seed = 3532;

	public int[][] RailOrders { get; private set; }

	public void Create()
	{
		var orders = new List<int[]>();
		AddOrders(orders, new int[RailsMgr.RailsNum], 0);
		RailOrders = orders.ToArray();
	}

	// every permutation of the rails
	void AddOrders(List<int[]> orders, int[] order, int depth)
	{
		if (depth == order.Length)
		{
			orders.Add((int[])order.Clone());
			return;
		}
		for (int rail = 0; rail < order.Length; ++rail)
		{
			if (Array.IndexOf(order, rail, 0, depth) >= 0)
				continue;
			order[depth] = rail;
			AddOrders(orders, order, depth + 1);
		}
	}
}
