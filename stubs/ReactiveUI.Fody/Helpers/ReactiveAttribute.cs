// Стенд: пакет ReactiveUI.Fody (в реестре не раздаётся) — атрибут, по которому ткач ../Weaver делает свойство уведомляющим.
using System;

namespace ReactiveUI.Fody.Helpers;

[AttributeUsage(AttributeTargets.Property)]
public sealed class ReactiveAttribute : Attribute
{
}
