public static class WindowMinimizerMaximizer
{
	/// <summary>
	/// Both calls have no effect.
	/// </summary>
	public static void Minimize() {
	}
	public static void Maximize() {
	}
}
