/*
 * Four load modes. Default is value 0, so default(LoadBehaviour) is Default.
 */
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;

namespace IXLAVO.ORM {
public enum LoadBehaviour
{
    Default,
    Minimal,
    StubReferences,
    Full,
}
}
