/*
 * Code-behind for a WPF control that offers three buttons and hands each press to the matching
 * command of ActionChoiceViewModel. The command bindings are created in the WhenActivated block
 * and disposed with it, so they exist only while the view is active. The colour theme is applied
 * once, at construction, from a ResourceService looked up through Splat.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Splat;

namespace Plugin.App.Wpf.Views;

/// <summary> Выбор действия: гость или промокод </summary>
public partial class ActionChoiceView : UserControl, IViewFor<ActionChoiceViewModel>
{
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(ActionChoiceViewModel), typeof(ActionChoiceView));

	public ActionChoiceViewModel? ViewModel
	{
		get => (ActionChoiceViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (ActionChoiceViewModel?)value;
	}

	public ActionChoiceView()
	{
		InitializeComponent();
		this.WhenActivated(disposable =>
		{
			this.BindCommand(ViewModel, x => x.GuestCommand, x => x.GuestButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.PromocodeCommand, x => x.PromocodeButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.CloseCommand, x => x.CloseButton).DisposeWith(disposable);
		});
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}
}
