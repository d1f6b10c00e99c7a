/*
 * Code-behind for the guest loyalty screen. Guest details, point balances, a message and the
 * product list flow one way from LoyaltyViewModel into the controls, while the points box is the
 * only two-way binding. The spend, profile and back buttons run the matching commands. All
 * bindings are created on activation and disposed on deactivation, and the theme is applied once
 * at construction.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Splat;

namespace Plugin.App.Wpf.Views;

/// <summary> Лояльность гостя: данные, баллы, подарки </summary>
public partial class LoyaltyView : UserControl, IViewFor<LoyaltyViewModel>
{
	public static readonly DependencyProperty ViewModelProperty =
		DependencyProperty.Register(nameof(ViewModel), typeof(LoyaltyViewModel), typeof(LoyaltyView));

	public LoyaltyViewModel? ViewModel
	{
		get => (LoyaltyViewModel?)GetValue(ViewModelProperty);
		set => SetValue(ViewModelProperty, value);
	}

	object? IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (LoyaltyViewModel?)value;
	}

	public LoyaltyView()
	{
		InitializeComponent();
		this.WhenActivated(disposable =>
		{
			this.OneWayBind(ViewModel, x => x.GuestName, x => x.GuestNameTextBlock.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.Phone, x => x.PhoneTextBlock.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.Card, x => x.CardTextBlock.Text).DisposeWith(disposable);
			// The "0.##" format drops trailing zeros and rounds to at most two decimals: 120 shows
			// as 120, 12.50 as 12.5 and 3.456 as 3.46, with the current culture's decimal
			// separator.
			this.OneWayBind(ViewModel, x => x.Points, x => x.PointsTextBlock.Text, x => x.ToString("0.##")).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.ProvisionalPoints, x => x.ProvisionalPointsTextBlock.Text, x => x.ToString("0.##")).DisposeWith(disposable);
			// Collapsed rather than Hidden, so the spend panel takes no layout space while
			// IsBonusesUse is false.
			this.OneWayBind(ViewModel, x => x.IsBonusesUse, x => x.SpendPanel.Visibility,
				x => x ? Visibility.Visible : Visibility.Collapsed).DisposeWith(disposable);
			this.Bind(ViewModel, x => x.PointsInput, x => x.PointsInput.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.MessageText, x => x.MessageTextBlock.Text).DisposeWith(disposable);
			this.OneWayBind(ViewModel, x => x.Products, x => x.ProductList.ItemsSource).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.SpendPointsCommand, x => x.SpendPointsButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.ProfileCommand, x => x.ProfileButton).DisposeWith(disposable);
			this.BindCommand(ViewModel, x => x.BackCommand, x => x.BackButton).DisposeWith(disposable);
		});
		var resourceService = Locator.Current.GetService<ResourceService>();
		resourceService?.SetTheme(Resources);
	}
}
