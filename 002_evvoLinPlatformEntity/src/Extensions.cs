/*
 * Returns the entities' IDs with duplicates removed, sorted ascending; for example, IDs 5, 2, 5
 * give [2, 5].
 */
using System.Collections.Generic;
using System.Linq;

namespace evvoLin.Platform.Entity
{
	public static class Extensions
	{
		public static long[] IDs(this IEnumerable<DomainObject> entities)
		{
			return entities.Select(c => c.GetID()).Distinct().OrderBy(c => c).ToArray();
		}
	}
}
