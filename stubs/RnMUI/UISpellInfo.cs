// Stand-in for the RnM UI asset-store pack: UISpellInfo, a spell entry of a NewUI_SpellDatabase.
[System.Serializable]
public class UISpellInfo
{
	public int ID;
}
