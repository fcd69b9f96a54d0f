/// <summary>
/// Holds two public strings, both empty by default, as a CellDataInfo.
/// </summary>
public class StringInfo : CellDataInfo{

	public string str1 = string.Empty;
	public string str2 = string.Empty;
	public StringInfo()
	{
	}
}
