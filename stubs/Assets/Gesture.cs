// Stand-in for the touch-gesture asset: the start reports each tap, and onMultiTapE hands it on.
using System;
using UnityEngine;

public class Tap
{
	public Vector2 pos;
}

public static class Gesture
{
	public static event Action<Tap> onMultiTapE;

	public static void MultiTap(Tap tap)
	{
		if (onMultiTapE != null) onMultiTapE(tap);
	}
}

// Stand-in for the namespace of a further asset, of which the scripts use only the name.
namespace iTS
{
	internal static class Asset { }
}
