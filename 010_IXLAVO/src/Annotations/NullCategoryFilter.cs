/*
 * Category filter whose two checks always return false and whose reload does nothing.
 */
using Microsoft.Win32;
using IXLAVO.Util;

namespace Annotations
{
internal sealed class NullCategoryFilter
	: IXLAVO.Logging.ICategoryFilter {
	public bool AlwaysAllow(string category) { return false; }
	public bool AlwaysBlock(string category) { return false; }
	public void ReloadSettings() { ; /*do nothing */ }
}
}
