/*
 * Serializable holder for a single array of integer indexes.
 */
using System;

[Serializable]
public class ArrayIndexes
{
    public int[] indexes;
}
