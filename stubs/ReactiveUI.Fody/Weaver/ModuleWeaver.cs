// Стенд: пакет ReactiveUI.Fody (в реестре не раздаётся) — ткач: сеттер [Reactive]-автосвойства вызывает RaiseAndSetIfChanged.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

public class ModuleWeaver : BaseModuleWeaver
{
    private const string AttributeName = "ReactiveUI.Fody.Helpers.ReactiveAttribute";

    public override IEnumerable<string> GetAssembliesForScanning() => new[] { "ReactiveUI" };

    /// <summary>
    /// Only auto-properties marked [Reactive] are rewritten here; the ReactiveUI.Fody package also
    /// weaves [ObservableAsProperty] and [ReactiveDependency] members, which this stub leaves as
    /// they are.
    /// </summary>
    public override void Execute()
    {
        var raise = ModuleDefinition.ImportReference(FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions")
            .Methods.Single(m => m.Name == "RaiseAndSetIfChanged" && m.Parameters.Count == 4));
        foreach (var type in ModuleDefinition.GetTypes())
        foreach (var property in type.Properties)
        {
            if (!property.CustomAttributes.Any(a => a.AttributeType.FullName == AttributeName))
                continue;
            var field = type.Fields.FirstOrDefault(f => f.Name == $"<{property.Name}>k__BackingField");
            if (field == null || property.SetMethod == null || !IsReactiveObject(type))
            {
                WriteError($"[Reactive] {type.FullName}.{property.Name}: нужно автосвойство с сеттером у наследника ReactiveObject.");
                continue;
            }
            Weave(type, property, field, raise);
        }
    }

    private void Weave(TypeDefinition type, PropertyDefinition property, FieldDefinition field, MethodReference raise)
    {
        TypeReference self = type;
        FieldReference backing = field;
        if (type.HasGenericParameters)
        {
            self = type.MakeGenericInstanceType(type.GenericParameters.ToArray());
            backing = new FieldReference(field.Name, field.FieldType, self);
        }
        var call = new GenericInstanceMethod(raise);
        call.GenericArguments.Add(self);
        call.GenericArguments.Add(property.PropertyType);

        var body = property.SetMethod.Body;
        body.Instructions.Clear();
        property.SetMethod.DebugInformation.SequencePoints.Clear();
        var il = body.GetILProcessor();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldflda, backing);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Ldstr, property.Name);
        il.Emit(OpCodes.Call, call);
        il.Emit(OpCodes.Pop);
        il.Emit(OpCodes.Ret);
    }

    private static bool IsReactiveObject(TypeDefinition type)
    {
        for (var t = type; t != null; t = t.BaseType?.Resolve())
            if (t.Interfaces.Any(i => i.InterfaceType.FullName == "ReactiveUI.IReactiveObject"))
                return true;
        return false;
    }
}
