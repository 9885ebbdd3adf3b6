using System;

/// <summary>
/// The scripting backends (IL2CPP) need to generate native-to-managed bridges at build-time.
/// At the moment, this can only work for static functions if certain criteria are met (due to the way
/// reverse P/Invoke works).
///
/// This attribute helps the platforms builder code detect those cases.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The type argument is not stored; only the attribute's presence on a method matters.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
