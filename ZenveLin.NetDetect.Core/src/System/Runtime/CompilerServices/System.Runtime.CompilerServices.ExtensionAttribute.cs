namespace System.Runtime.CompilerServices {
    using System;

    /// ExtensionAttribute
    [AttributeUsage (AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class ExtensionAttribute : Attribute {
    }
}
