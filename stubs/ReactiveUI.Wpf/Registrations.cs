// Стенд: пакет ReactiveUI.WPF (в реестре не раздаётся) — регистрации WPF, которые ReactiveUI загружает по имени типа.
using System;
using System.Reactive.Concurrency;
using Splat;

namespace ReactiveUI.Wpf;

public class Registrations : IWantsToRegisterStuff
{
    public void Register(Action<Func<object>, Type> registerFunction)
    {
        registerFunction(() => new ActivationForViewFetcher(), typeof(IActivationForViewFetcher));
        registerFunction(() => new DependencyObjectObservableForProperty(), typeof(ICreatesObservableForProperty));
        if (!ModeDetector.InUnitTestRunner())
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => DispatcherScheduler.Current);
    }
}
