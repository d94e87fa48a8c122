/// <summary>
/// Bit-flag screen orientations, where AutoRotation combines all four, plus a static entry point
/// taking one such value.
/// </summary>
public static class Win8Autorotate {
	public enum Orientation {
		None         = 0x0,
		Landscape    = 0x1,
		Portrait     = 0x2,
		LandscapeFlipped = 0x4,
		PortraitFlipped  = 0x8,
		AutoRotation = Landscape | Portrait | LandscapeFlipped | PortraitFlipped,
	}

	public static void SetAllowedOrientations(Orientation orient) {
	}
}
