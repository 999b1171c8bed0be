// Stand-in for the RnM UI asset-store pack: RnMUI_SpellSlot, an action-bar slot showing a spell.
using UnityEngine;

public class RnMUI_SpellSlot : MonoBehaviour
{
	UISpellInfo spellInfo;

	public void Assign(UISpellInfo info)
	{
		spellInfo = info;
	}

	public UISpellInfo GetSpellInfo()
	{
		return spellInfo;
	}
}
