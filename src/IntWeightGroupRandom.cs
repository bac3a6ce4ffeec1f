/*
 * Picks items at random with probability proportional to integer weights. AddItem keeps only
 * positive weights and adds each one to a running total. Next draws an integer in [0, totalWeight)
 * with Unity's Random and walks the entries in insertion order. It returns the entry whose
 * cumulative range contains that number.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntWeightGroupRandom<T>
{
    private int totalWeight;
    private List<RandomEntry> entries = new List<RandomEntry>();
    
    public void AddItem(int weight, T item)
    {
        // Zero and negative weights are dropped, so those items can never be returned.
        if (weight > 0)
        {
            entries.Add(new RandomEntry(weight, item));
            totalWeight += weight;
        }
    }

    public T Next()
    {
        //随机范围在[0, totalWeight)
        if (totalWeight <= 0)
            return default(T);

        // A single entry is returned without drawing a random number.
        if (entries != null && entries.Count == 1)
            return entries[0].Value;
        
        // With weights 3 and 1, draws 0 to 2 pick the first item and 3 picks the second, a 75/25
        // split.
        int randomValue = Random.Range(0, totalWeight);
        int current = 0;
        foreach (var entry in entries)
        {
            int lowerBound = current;
            int upperBound = current + entry.Weight;
            if (randomValue >= lowerBound && randomValue < upperBound)
            {
                return entry.Value;
            }
            current += entry.Weight;
        }
        
        return default(T); // Default
    }

    private class RandomEntry
    {
        public readonly int Weight;
        public readonly T Value;
        
        public RandomEntry(int weight, T val)
        {
            Weight = weight;
            Value = val;
        }
    }
}
