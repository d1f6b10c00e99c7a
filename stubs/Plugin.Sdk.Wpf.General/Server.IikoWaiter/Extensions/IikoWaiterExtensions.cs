// Стенд: Server.IikoWaiter (библиотека производителя недоступна) — только регистрация службы.
using Autofac;

namespace Server.IikoWaiter.Extensions;

public static class IikoWaiterExtensions
{
    public static void AddIikoWaiter<T>(this ContainerBuilder builder) where T : class =>
        builder.RegisterType<T>().AsSelf().SingleInstance();
}
