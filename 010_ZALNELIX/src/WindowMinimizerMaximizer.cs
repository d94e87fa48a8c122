using System;
using System.Runtime.InteropServices;
using UnityEngine;

public static class WindowMinimizerMaximizer
{
	private const int SW_MINIMIZE = 6;

	[DllImport("user32.dll")]
	private static extern IntPtr GetActiveWindow();

	[DllImport("user32.dll")]
	private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

	/// <summary>
	/// Minimize minimizes the player's own (active) window on a Windows player and has no effect
	/// on other platforms. Maximize has no effect.
	/// </summary>
	public static void Minimize() {
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			ShowWindow(GetActiveWindow(), SW_MINIMIZE);
		}
	}
	public static void Maximize() {
	}
}
