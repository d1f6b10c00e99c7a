/*
 * Attribute holding one nullable flag byte for a type, method or delegate, with at most one per
 * target and no inheritance. Flag is set once, in the constructor.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Delegate,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }

        public readonly byte Flag;
    }
}
