/// <summary>
/// A wheel slice's data: its name, its prize as a number and as shown text, and its chance.
/// </summary>
[System.Serializable]
public class SliceData
{
	public string sliceName;
	public int sliceIntValue;
	public string sliceTextValue;
	public int sliceChance;
}
