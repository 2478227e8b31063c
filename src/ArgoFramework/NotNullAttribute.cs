using System;

namespace ArgoFramework
{
    /// <summary>
    /// Marks a parameter, field or return value that must not be null (a note for code analysis only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
