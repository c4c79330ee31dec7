using System;

namespace Betwixt.Annotations
{
    /// <summary>
    /// Marks a member as used even though no code calls it directly.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
