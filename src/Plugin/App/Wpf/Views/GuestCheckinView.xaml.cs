/*
 * Code-behind for looking up a guest: the entered value is bound both ways to the view model's
 * Value, its WarningText is shown read-only, and the check-in and back buttons run the view
 * model's commands. Bindings are set up on each activation and disposed when the view deactivates.
 * The theme is taken from ResourceService when one is registered.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Splat;

namespace Plugin.App.Wpf.Views;

/// <summary> Поиск гостя по телефону или карте </summary>
public partial class GuestCheckinView : UserControl, IViewFor<GuestCheckinViewModel>
{
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(GuestCheckinViewModel), typeof(GuestCheckinView));

	public GuestCheckinViewModel? ViewModel
	{
		get => (GuestCheckinViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (GuestCheckinViewModel?)value;
	}

	public GuestCheckinView()
	{
		InitializeComponent();
		this.WhenActivated(disposable =>
		{
			this.Bind(ViewModel, x => x.Value, x => x.ValueInput.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.WarningText, x => x.WarningTextBlock.Text).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.CheckinCommand, x => x.CheckinButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.BackCommand, x => x.BackButton).DisposeWith(disposable);
		});
		// Splat's GetService gives null when no ResourceService is registered, and the
		// null-conditional call then skips theming instead of throwing.
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}
}
