/*
 * Resolves an editor type and a display name for a given value.
 */
namespace App.Schematics
{
    using System;

    public interface EditorProviderBase
    {
        Type ResolveType(object value);

        string ResolveName(object value);
    }
}
