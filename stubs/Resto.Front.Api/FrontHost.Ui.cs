// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.InMemory;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;

namespace Resto.Front.Api;

public sealed partial class FrontHost
{
    private readonly List<(string Caption, Action<(IOrder, IOperationService, IViewManager)> Callback)> _orderEditButtons = new();
    private readonly List<(string Caption, Action<(IViewManager, IReceiptPrinter)> Callback)> _pluginsMenuButtons = new();
    private readonly Subject<(IPaymentScreenUpdatedContext, IViewManager)> _paymentScreenUpdated = new();
    private readonly Subject<(IOrder, IPointOfSale, IOperationService, IViewManager, INavigatingToPaymentScreenOperationContext)> _navigatingToPaymentScreen = new();
    private readonly Subject<EntityChangedEventArgs<IOrder>> _orderChanged = new();
    private readonly Subject<string> _screenChanged = new();

    public Queue<object> Answers { get; } = new();

    public List<(string Title, string Message)> Popups { get; } = new();

    public List<(string Kind, string Text)> Messages { get; } = new();

    public HandledNotification<(string ScanValue, IOrder Order, IOperationService OperationService, IViewManager ViewManager)> OrderEditBarcodeScanned { get; } = new();
    public IObservable<(IPaymentScreenUpdatedContext Context, IViewManager ViewManager)> PaymentScreenUpdated => _paymentScreenUpdated;
    public IObservable<(IOrder Order, IPointOfSale PointOfSale, IOperationService OperationService, IViewManager ViewManager, INavigatingToPaymentScreenOperationContext Context)> NavigatingToPaymentScreen => _navigatingToPaymentScreen;
    public IObservable<EntityChangedEventArgs<IOrder>> OrderChanged => _orderChanged;
    public IObservable<string> ScreenChanged => _screenChanged;

    public IReadOnlyList<string> OrderEditButtons => Captions(_orderEditButtons, b => b.Caption);
    public IReadOnlyList<string> PluginsMenuButtons => Captions(_pluginsMenuButtons, b => b.Caption);

    public IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder Order, IOperationService Service, IViewManager ViewManager)> callback) =>
        AddButton(_orderEditButtons, (caption, callback));

    public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager ViewManager, IReceiptPrinter ReceiptPrinter)> callback) =>
        AddButton(_pluginsMenuButtons, (caption, callback));

    public void PressOrderEditButton(string caption, IOrder order) => Button(_orderEditButtons, caption, b => b.Caption).Callback((order, this, this));

    public void PressPluginsMenuButton(string caption) => Button(_pluginsMenuButtons, caption, b => b.Caption).Callback((this, this));

    public bool ScanBarcode(IOrder order, string value) => OrderEditBarcodeScanned.Raise((value, order, this, this));

    public void RaiseScreenChanged(string screenName) => _screenChanged.OnNext(screenName);

    public void RaisePaymentScreenUpdated(params (IPaymentType Type, decimal Sum)[] payments) =>
        _paymentScreenUpdated.OnNext((new PaymentScreenContext { Payments = payments.Select(p => new PaymentItem { Type = p.Type, Sum = p.Sum }).ToList() }, this));

    public void RaiseNavigatingToPaymentScreen(IOrder order) => _navigatingToPaymentScreen.OnNext((order, null, this, this, null));

    /// <summary>
    /// Messages of all three kinds are only appended to Messages here, whereas iikoFront shows them
    /// to the user on the terminal screen.
    /// </summary>
    public void AddNotificationMessage(string message) => Record(Messages, ("Notification", message));

    public void AddWarningMessage(string message) => Record(Messages, ("Warning", message));

    public void AddErrorMessage(string message) => Record(Messages, ("Error", message));

    public void ShowOkPopup(string title, string message) => Record(Popups, (title, message));

    /// <summary>
    /// Records the popup and takes its answer from the Answers queue, giving false when the queue
    /// is empty or the queued answer is null; in iikoFront the popup is shown on the terminal and
    /// returns the user's choice.
    /// </summary>
    public bool ShowYesNoPopup(string title, string message) => Answer(title, message, false);

    /// <summary>
    /// Answered from the Answers queue as well, null when nothing is queued; iikoFront opens an
    /// on-screen keyboard and returns the text the user types.
    /// </summary>
    public string ShowKeyboard(string title, string initialText = null) => Answer<string>(title, initialText, null);

    private T Answer<T>(string title, string message, T none)
    {
        Record(Popups, (title, message));
        object answer;
        lock (Answers)
        {
            if (Answers.Count == 0)
                return none;
            answer = Answers.Dequeue();
        }
        return answer == null ? none : answer is T value ? value : throw new InvalidOperationException($"Ответ «{answer}» не подходит к диалогу «{title}».");
    }

    private static void Record<T>(List<T> list, T entry)
    {
        lock (list)
            list.Add(entry);
    }

    private static IDisposable AddButton<T>(List<T> buttons, T button)
    {
        Record(buttons, button);
        return Disposable.Create(() =>
        {
            lock (buttons)
                buttons.Remove(button);
        });
    }

    private static IReadOnlyList<string> Captions<T>(List<T> buttons, Func<T, string> caption)
    {
        lock (buttons)
            return buttons.Select(caption).ToList();
    }

    private static T Button<T>(List<T> buttons, string caption, Func<T, string> captionOf)
    {
        lock (buttons)
            foreach (var button in Enumerable.Reverse(buttons))
                if (captionOf(button) == caption)
                    return button;
        throw new InvalidOperationException($"Кнопки «{caption}» нет.");
    }
}
