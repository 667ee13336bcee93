namespace ActionCommands
{
    /// <summary>A session expiry (or expired flag) sent to the browser as a JSON object.</summary>
    public class ExpiryValue<T>
    {
        public ExpiryValue(T value) { Value = value; }

        public T Value { get; }
    }
}
