using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slice of the wheel: holds its data and shows its value on its child Text.
/// </summary>
public class SliceComponent : MonoBehaviour
{
	public SliceData sliceData = new SliceData ();

	public string GetSliceName ()
	{
		return sliceData.sliceName;
	}

	public int GetSliceIntValue ()
	{
		return sliceData.sliceIntValue;
	}

	public void AddSliceValue (int value)
	{
		sliceData.sliceIntValue += value;
	}

	public void ChangeSliceStringValue (string value)
	{
		sliceData.sliceTextValue = value;
		GetComponentInChildren<Text> ().text = value;
	}
}
