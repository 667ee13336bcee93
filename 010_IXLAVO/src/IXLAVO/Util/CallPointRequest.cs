namespace IXLAVO.Util;

/// <summary>
/// A bundle of things that define a call point.
/// </summary>
public class CallPointRequest
{
    /// <summary>
    /// Holds the inputs for compiling and looking up a call point.
    /// </summary>
    private string _LogName;
    private string _SrcCode;
    private string _ClassName;
    private string _MethodName;
    private string _EncryptionKey;
    private string _References;

    /// <summary>
    /// Construct a new instance.
    /// </summary>
    public CallPointRequest()
    {
        // Only LogName and References start as empty strings here. The other fields stay null
        // until set.
        this.LogName = "";
        this.References = "";
    }
    /// <summary>
    /// Construct a new instance.
    /// </summary>
    /// <param name="logName">A key you can later use to get this call point, should probably
    /// be reasonably hard to guess.</param>
    /// <param name="src">C# source code to compile/to in-memory-assemble into the ICallPoint 
    /// implementation for this call point request.</param>
    /// <param name="references">Any references (i.e. DLLs loaded at runtime) that are required
    /// to compile this call point request.</param>

    public CallPointRequest(string logName, string src, string references)
    {
        this.LogName = logName;
        this.SrcCode = src;
        this.References = references;
    }

    /// <summary>
    /// Gets or sets the log name, which youc an use to get this request later.
    /// </summary>
    public string LogName
    {
        get { return _LogName; }
        set { _LogName = value; }
    }
    /// <summary>
    /// Gets or sets the source code to compile into an instance of ICallPoint.
    /// </summary>
    public string SrcCode
    {
        get { return _SrcCode; }
        set { _SrcCode = value; }
    }
    /// <summary>
    /// Gets or sets the expected ClassName, just here for backward compatibility.
    /// </summary>
    public string ClassName
    {
        get { return _ClassName; }
        set { _ClassName = value; }
    }
    /// <summary>
    /// Gets or sets the expected MethodName, just here for backward compatibility.
    /// </summary>
    public string MethodName
    {
        get { return _MethodName; }
        set { _MethodName = value; }
    }

    public string EncryptionKey
    {
        get { return _EncryptionKey; }
        set { _EncryptionKey = value; }
    }

    /// <summary>
    /// Gets or sets the references (DLLs) to include when compiling the specified source.
    /// </summary>
    public string References
    {
        get { return _References; }
        set { _References = value; }
    }

    public override int GetHashCode()
    {
        // Hashes only SrcCode. Equals compares SrcCode too, so equal requests hash alike, but
        // requests that differ only in other fields collide.
        return SrcCode == null ? 0 : SrcCode.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        var other = obj as CallPointRequest;
        if (other == null) return false;
        // LogName is left out of the comparison, so two requests with different log names but
        // identical source, names, references and key count as equal.
        if (
            !Misc.NullSafeEquals(this.SrcCode, other.SrcCode) ||
            !Misc.NullSafeEquals(this.ClassName, other.ClassName) ||
            !Misc.NullSafeEquals(this.MethodName, other.MethodName) ||
            !Misc.NullSafeEquals(this.References, other.References) ||
            !Misc.NullSafeEquals(this.EncryptionKey, other.EncryptionKey)
            )
        {
            return false;
        }
        return true;
    }
}
