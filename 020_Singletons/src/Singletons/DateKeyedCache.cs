/*
 * Keeps one shared FiscalQuarter per computed quarter id, built from the first timestamp seen for
 * that id and returned on later lookups.
 */
using System;
using System.Collections.Concurrent;

namespace Singletons
{
	public static class DateKeyedCache
	{
		private static ConcurrentDictionary<string, FiscalQuarter> _byKey = new ConcurrentDictionary<string, FiscalQuarter>();

		public static FiscalQuarter GetOrAddEntry(DateTime timestamp)
		{
			var key = FiscalQuarter.ComputeId(timestamp);

			return _byKey.GetOrAdd(
				key,
				(_) => new FiscalQuarter(timestamp, key)
				);
		}
	}
}
