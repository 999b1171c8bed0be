// Stand-in for NGUI's inventory example (asset store): InvGameItem, one item of a kind, with its quality and level.
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public int id;
	public Quality quality;
	public int itemLevel;
	InvBaseItem mBaseItem;

	public InvBaseItem baseItem { get { return mBaseItem; } }

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		mBaseItem = baseItem;
	}
}
