/*
 * Edit form that binds SecondaryUserEditorViewModel to name, birth date and gender inputs, with
 * save and close buttons wired to view-model commands. Field bindings are two-way and are created
 * only on activation. The disposable given to WhenActivated tears them down when the view
 * deactivates. After InitializeComponent builds the named controls, theme resources are applied if
 * the Splat locator holds a ResourceService.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using ReactiveUI;
using Splat;
using Plugin.Sdk.Wpf.Services;

namespace Plugin.App.Wpf.Views;

/// <summary> Редактировать вторичный пользователь </summary>
public partial class SecondaryUserEditorView : UserControl, IViewFor<SecondaryUserEditorViewModel>
{
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(SecondaryUserEditorViewModel), typeof(SecondaryUserEditorView));

	public SecondaryUserEditorViewModel? ViewModel
	{
		get => (SecondaryUserEditorViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (SecondaryUserEditorViewModel?)value;
	}

	public SecondaryUserEditorView()
	{
		InitializeComponent();
		
		this.WhenActivated(disposable =>
		{
			// BirthDate is bound to a text box, so its value passes through ReactiveUI's converter
			// between its own type and string in both directions.
			this.Bind(ViewModel, x => x.BirthDate, x => x.BirthDateInput.Text).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.FirstName, x => x.FirstNameInput.Text).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.LastName, x => x.LastNameInput.Text).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.MiddleName, x => x.MiddleNameInput.Text).DisposeWith(disposable);
			// Gender is carried by MaleRadio.IsChecked alone; unchecking it writes false back to
			// IsMale through this two-way binding.
			this.Bind(ViewModel, x => x.IsMale, x => x.MaleRadio.IsChecked).DisposeWith(disposable);
			// BindCommand assigns the command to the button, so WPF enables or disables the button
			// from the command's CanExecute.
			this.BindCommand(ViewModel, x => x.NotSaveCommand, x => x.CloseButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.SaveCommand, x => x.SaveButton).DisposeWith(disposable);
		});
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}

	private void UserControl_Loaded(object sender, RoutedEventArgs e)
	{
	}
}
