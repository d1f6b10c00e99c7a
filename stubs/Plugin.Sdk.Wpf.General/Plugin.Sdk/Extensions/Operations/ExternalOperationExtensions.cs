// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — внешние операции плагинов (JSON).
using System;
using Autofac;
using Newtonsoft.Json;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Wpf;
using Resto.Front.Api;
using Serilog;

namespace Plugin.Sdk.Extensions.Operations;

public static class ExternalOperationExtensions
{
    public static IDisposable RegisterExternalOperation<TIn, TOut>(this IOperationService operations, string serviceName,
        string operationName, Func<(TIn, string, int, Guid), TOut> operationFunc, ILogger logger)
    {
        var moduleId = PluginContext.Container.Resolve<IGeneralConstantsService>().PluginLicenseModuleId;
        var registration = operations.RegisterExternalOperation(moduleId, serviceName, operationName, input =>
        {
            try
            {
                var request = JsonConvert.DeserializeObject<TIn>(input ?? "null");
                return JsonConvert.SerializeObject(operationFunc((request, operationName, moduleId, Guid.NewGuid())));
            }
            catch (Exception e)
            {
                logger.Error(e, "Внешняя операция {Service}.{Operation} завершилась ошибкой", serviceName, operationName);
                throw;
            }
        });
        logger.Information("Зарегистрирована внешняя операция {Service}.{Operation} модуля {ModuleId}", serviceName, operationName, moduleId);
        return registration;
    }

    public static TOut CallExternalOperation<TIn, TOut>(this IOperationService operations, int moduleId, string serviceName,
        string operationName, TIn request, ILogger logger)
    {
        try
        {
            var answer = operations.CallExternalOperation(moduleId, serviceName, operationName, JsonConvert.SerializeObject(request));
            return answer == null ? default : JsonConvert.DeserializeObject<TOut>(answer);
        }
        catch (Exception e)
        {
            logger.Error(e, "Не удалось вызвать внешнюю операцию {Service}.{Operation} модуля {ModuleId}", serviceName, operationName, moduleId);
            return default;
        }
    }

    public static bool IsOperationRegistered(this IOperationService operations, int moduleId, string serviceName, string operationName) =>
        operations.IsExternalOperationRegistered(moduleId, serviceName, operationName);
}
