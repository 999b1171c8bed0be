// Stand-in for NGUI's NGUITools (asset store): RandomRange.
public static class NGUITools
{
	// A random int from min to max, both included.
	public static int RandomRange(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}
}
