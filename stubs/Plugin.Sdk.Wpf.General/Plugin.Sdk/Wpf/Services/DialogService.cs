// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — диалоги через всплывающие окна терминала.
using Plugin.Sdk.Wpf.Interfaces;
using Resto.Front.Api.UI;

namespace Plugin.Sdk.Wpf.Services;

public sealed class DialogService : IDialogService
{
    private readonly IViewManager _viewManager;

    public DialogService(IViewManager viewManager)
    {
        _viewManager = viewManager;
    }

    public void ShowNotification(string title, string message, string buttonText) => _viewManager.ShowOkPopup(title, message);

    public bool ShowYesNo(string title, string message, string yesText, string noText) => _viewManager.ShowYesNoPopup(title, message);
}
