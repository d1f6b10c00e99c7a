// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.UI;

public interface IViewManager
{
    void ShowOkPopup(string title, string message);
    bool ShowYesNoPopup(string title, string message);

    string ShowKeyboard(string title, string initialText = null);
}
