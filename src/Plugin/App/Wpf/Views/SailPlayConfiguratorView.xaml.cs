/*
 * Code-behind for the configurator form. Four text boxes are bound both ways to the connection
 * settings and four check boxes to boolean switches, a message is shown read-only, and the save
 * and close buttons run the view model's commands. The bindings exist only while the view is
 * active, and the theme is applied once at construction from ResourceService if one is registered.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Splat;

namespace Plugin.App.Wpf.Views;

/// <summary> Конфигурация SailPlay </summary>
public partial class SailPlayConfiguratorView : UserControl, IViewFor<SailPlayConfiguratorViewModel>
{
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(SailPlayConfiguratorViewModel), typeof(SailPlayConfiguratorView));

	public SailPlayConfiguratorViewModel? ViewModel
	{
		get => (SailPlayConfiguratorViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (SailPlayConfiguratorViewModel?)value;
	}

	public SailPlayConfiguratorView()
	{
		InitializeComponent();
		this.WhenActivated(disposable =>
		{
			this.Bind(ViewModel, x => x.Server, x => x.ServerInput.Text).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.PinCode, x => x.PinCodeInput.Text).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.StoreDepartmentId, x => x.StoreDepartmentIdInput.Text).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.StoreDepartmentKey, x => x.StoreDepartmentKeyInput.Text).DisposeWith(disposable);
			// IsChecked is a nullable bool: the first conversion passes the view model's bool
			// through as is, and the second maps the box's null (indeterminate) state back to
			// false, so the view model never receives null. The next three lines use the same
			// pair.
			this.Bind(ViewModel, x => x.PluginDisabled, x => x.PluginDisabledCheck.IsChecked, x => x, x => x ?? false).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.SkipActionChoice, x => x.SkipActionChoiceCheck.IsChecked, x => x, x => x ?? false).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.DarkMode, x => x.DarkModeCheck.IsChecked, x => x, x => x ?? false).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.IsBonusesUse, x => x.IsBonusesUseCheck.IsChecked, x => x, x => x ?? false).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.MessageText, x => x.MessageTextBlock.Text).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.SaveCommand, x => x.SaveButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.CloseCommand, x => x.CloseButton).DisposeWith(disposable);
		});
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}
}
