using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// Base of the script-generator object collections whose members ReferenceCollector records
    /// cross references for (only the type test is called; no collection in the code derives from
    /// it yet).
    /// </summary>
    public abstract class BaseLuaGeneratorCollectedDbObjectCollection : DBObject
    {
    }
}
