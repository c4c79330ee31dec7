/*
 * A serializable record of one slice's start, middle and end angles and its total angular size.
 */
using UnityEngine;
using System.Collections;
using UnityCoroutine = System.Collections.IEnumerator;

[System.Serializable]
public class SliceAngles
{
    public float startAngle;
    public float middleAngle;
    public float endAngle;
    public float totalSizeAngle;
}
