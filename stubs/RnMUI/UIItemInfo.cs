// Stand-in for the RnM UI asset-store pack: UIItemInfo, an item entry of a NewUI_ItemDatabase.
[System.Serializable]
public class UIItemInfo
{
	public int ID;
}
