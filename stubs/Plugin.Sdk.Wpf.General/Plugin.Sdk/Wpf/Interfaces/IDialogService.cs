// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — диалоги кассиру.
namespace Plugin.Sdk.Wpf.Interfaces;

public interface IDialogService
{
    void ShowNotification(string title, string message, string buttonText);

    bool ShowYesNo(string title, string message, string yesText, string noText);
}
