/*
 * Asset listing sound effects and music tracks, creatable from the Create menu as "SFX Data".
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "SFXData", menuName = "SFX Data", order = 6)]
public class SFXData : ScriptableObject
{
    public List<SoundEffect> sfxList;
    public List<SoundEffect> musicList;
}
