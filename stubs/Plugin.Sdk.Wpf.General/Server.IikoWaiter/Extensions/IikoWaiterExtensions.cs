// Стенд: Server.IikoWaiter (библиотека производителя недоступна) — только регистрация службы.
using Autofac;

namespace Server.IikoWaiter.Extensions;

/// <summary>Подключение интеграции iikoWaiter.</summary>
public static class IikoWaiterExtensions
{
    /// <summary>Регистрирует службу интеграции T (одна на контейнер).</summary>
    public static void AddIikoWaiter<T>(this ContainerBuilder builder) where T : class =>
        builder.RegisterType<T>().AsSelf().SingleInstance();
}
