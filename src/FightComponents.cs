/*
 * Serializable min and max pairs, one for float ranges and one for int.
 */
using UnityEngine;


[System.Serializable]
public struct FloatRangedValues
{
    public float min;
    public float max;
}


[System.Serializable]
public struct IntRangedValues
{
    public int min;
    public int max;
}
