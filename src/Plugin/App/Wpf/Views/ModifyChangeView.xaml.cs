/*
 * Binds a ModifyChangeViewModel to the controls declared in the paired XAML. The item list, page
 * text and apply-button caption flow one way from the view model, while the three count fields
 * bind both ways. Two buttons run view-model commands. All bindings exist only while the view is
 * active and are disposed on deactivation. Theme resources are applied once, at construction.
 */
using Plugin.App.Wpf.ViewModels;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using ReactiveUI;
using Plugin.Sdk.Wpf.Services;
using Splat;

namespace Plugin.App.Wpf.Views;

public partial class ModifyChangeView : UserControl, IViewFor<ModifyChangeViewModel>
{
	/// <summary>
	/// Keeping the view model in a dependency property gives ReactiveUI change notification when it
	/// is replaced, so active bindings follow the new instance.
	/// </summary>
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(ModifyChangeViewModel), typeof(ModifyChangeView));

	public ModifyChangeViewModel? ViewModel
	{
		get => (ModifyChangeViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		// This is the non-generic setter that ReactiveUI uses; a value of another type throws
		// InvalidCastException, and null passes through.
		set => ViewModel = (ModifyChangeViewModel?)value;
	}

	public ModifyChangeView()
	{
        InitializeComponent();
		this.WhenActivated(disposable =>
		{
			this.OneWayBind(ViewModel, vm => vm.ModifyItems, v => v.ModifyList.ItemsSource).DisposeWith(disposable);
			// These are two-way bindings, so edits in the text field are converted and written
			// back to the view model.
			this.Bind(ViewModel, vm => vm.MinModifyCount, v => v.MinCountTextControl.Text).DisposeWith(disposable);
			this.Bind(ViewModel, vm => vm.MaxModifyCount, v => v.MaxCountTextControl.Text).DisposeWith(disposable);
			this.Bind(ViewModel, vm => vm.AddedModifyCount, v => v.AddedCountTextControl.Text).DisposeWith(disposable);
			this.BindCommand(ViewModel, vm => vm.BackNavigateCommand, v => v.BackNavigateButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, vm => vm.AddModifyToOrderCommand, v => v.AddModifyToOrderButton).DisposeWith(disposable);
			this.OneWayBind(ViewModel, vm => vm.ApplyButtonText, v => v.AddModifyToOrderButton.Content).DisposeWith(disposable);
			this.OneWayBind(ViewModel, vm => vm.CurrentPageText, v => v.PagesTextBlock.Text).DisposeWith(disposable);
		});
		// GetService returns null when no ResourceService is registered, so the null-conditional
		// call skips theming instead of throwing.
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}
}
