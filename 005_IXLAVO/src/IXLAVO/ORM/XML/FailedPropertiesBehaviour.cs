/*
 * Error-handling modes. ThrowException is value 0, so default(FailedPropertiesBehaviour) is
 * ThrowException.
 */
namespace IXLAVO.ORM.XML
{
public enum FailedPropertiesBehaviour
{
    ThrowException,
    IgnorePropertiesWithSerializationErrors,
    IgnoreAllErrors
}
}
