using System;
using UnityEngine;

/// <summary>
/// One effect of an FXManager: its name, its prefab and the instance made from it.
/// </summary>
[Serializable]
public class FX
{
	public string fxName;
	public GameObject particleObjPrefab;
	public GameObject particleReference;
}
