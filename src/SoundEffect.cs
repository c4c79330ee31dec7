/*
 * Serializable entry for one named sound: candidate clips, looping, start delay and a
 * pitch-randomization flag.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoundEffect
{
    public string name;
    public List<AudioClip> audioClip;
    public bool isLoop;
    public float delay;
    public bool hasPitchRandomization;
}
