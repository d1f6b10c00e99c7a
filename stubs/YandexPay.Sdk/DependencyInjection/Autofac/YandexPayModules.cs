// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — регистрация служб Яндекс Пэй.
using Autofac;
using YandexPay.Sdk.Interfaces;
using YandexPay.Sdk.Services;

namespace YandexPay.Sdk.DependencyInjection.Autofac;

public sealed class YandexPayModules : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<YPayService>().As<IYPayService>().SingleInstance();
        builder.RegisterType<YPayViewService>().As<IYPayViewService>().SingleInstance();
    }
}
