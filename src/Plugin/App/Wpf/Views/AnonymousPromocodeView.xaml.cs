/*
 * Code-behind for the anonymous promocode screen, where text typed into a box goes to the view
 * model and its message and list of promocodes come back for display. Add and back buttons run the
 * view model's commands. Bindings live only between activation and deactivation, and when no
 * ResourceService is registered the resources stay as declared.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Splat;

namespace Plugin.App.Wpf.Views;

/// <summary> Анонимный промокод </summary>
public partial class AnonymousPromocodeView : UserControl, IViewFor<AnonymousPromocodeViewModel>
{
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(AnonymousPromocodeViewModel), typeof(AnonymousPromocodeView));

	public AnonymousPromocodeViewModel? ViewModel
	{
		get => (AnonymousPromocodeViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (AnonymousPromocodeViewModel?)value;
	}

	public AnonymousPromocodeView()
	{
		InitializeComponent();
		this.WhenActivated(disposable =>
		{
			// Two-way: typing updates Promocode, and a change of Promocode in the view model
			// rewrites the box, for instance when it is cleared.
			this.Bind(ViewModel, x => x.Promocode, x => x.PromocodeInput.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.MessageText, x => x.MessageTextBlock.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.Promocodes, x => x.PromocodeList.ItemsSource).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.AddPromocodeCommand, x => x.AddPromocodeButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.BackCommand, x => x.BackButton).DisposeWith(disposable);
		});
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}
}
