using System;
using System.Collections.Generic;

namespace evvoLin.Platform.Common
{
	/// <summary>
	/// The platform's collection helpers that 010 calls as static methods (RegionTable, PoolControlScript); the same
	/// loops as ExtensionHelpers.ForEach.
	/// </summary>
	public static class LinqExtensions
	{
		public static void ForEach<T>(IEnumerable<T> items, Action<T> action)
		{
			ExtensionHelpers.ForEach(items, action);
		}

		/// <summary>Calls the action with each item and its index.</summary>
		public static void ForEach<T>(IEnumerable<T> items, Action<T, int> action)
		{
			ExtensionHelpers.ForEach(items, action);
		}
	}
}
