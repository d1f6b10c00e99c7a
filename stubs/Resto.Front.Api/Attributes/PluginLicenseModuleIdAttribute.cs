// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public sealed class PluginLicenseModuleIdAttribute : Attribute
{
    public PluginLicenseModuleIdAttribute(int moduleId) => ModuleId = moduleId;

    public int ModuleId { get; }
}
