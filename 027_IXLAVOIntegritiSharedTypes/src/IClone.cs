namespace IXLAVO.Integriti.SharedTypes
{
    /// <summary>
    /// A type that makes a typed copy of itself (LicenseCredential).
    /// </summary>
    public interface IClone<T>
    {
        T Clone();
    }
}
