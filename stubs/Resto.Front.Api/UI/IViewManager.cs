// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;

namespace Resto.Front.Api.UI;

/// <summary>Диалоги терминала, которые видит кассир.</summary>
public interface IViewManager
{
    void ShowOkPopup(string title, string message);
    bool ShowYesNoPopup(string title, string message);

    /// <summary>Ввод текста; null — кассир отменил ввод.</summary>
    string ShowKeyboard(string title, string initialText = null);

    /// <summary>Выбор из списка; -1 — кассир отменил выбор.</summary>
    int ShowChooserPopup(string title, IReadOnlyList<string> items);
}
