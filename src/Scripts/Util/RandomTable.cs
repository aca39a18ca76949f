using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks one of its items at random, each as likely as its weight.
/// </summary>
public class RandomTable<T>
{
    private readonly List<T> items = new List<T>();
    private readonly List<float> weights = new List<float>();
    private float weightSum;

    public void Add(T item, float weight)
    {
        items.Add(item);
        weights.Add(weight);
        weightSum += weight;
    }

    public T Get()
    {
        float pick = Random.Range(0f, weightSum);
        for (int i = 0; i < items.Count; ++i)
        {
            pick -= weights[i];
            if (pick < 0f)
            {
                return items[i];
            }
        }
        return items[items.Count - 1];
    }
}
