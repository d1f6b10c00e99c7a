/*
 * Attribute that records nullable annotations as byte flags, with at most one per target and no
 * inheritance. The single-byte constructor wraps its flag in a one-element array, so NullableFlags
 * reads the same way for both forms.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class |
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
        AttributeTargets.Parameter | AttributeTargets.ReturnValue |
        AttributeTargets.GenericParameter,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public NullableAttribute(byte flag)
        {
            NullableFlags = new byte[] { flag };
        }

        /// <summary>
        /// The array reference is stored as given, without a copy.
        /// </summary>
        public NullableAttribute(byte[] flags)
        {
            NullableFlags = flags;
        }

        public readonly byte[] NullableFlags;
    }
}
