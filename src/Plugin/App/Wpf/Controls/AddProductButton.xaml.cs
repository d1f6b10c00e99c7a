/*
 * Shows one product as a clickable tile and, when the product name is wider than its viewport,
 * scrolls the name back and forth. The constructor creates the view model, and the activation
 * block binds name, modifier count and price to text blocks. Those bindings also swap between the
 * main button and an empty placeholder, and wire the button to the view model's add command.
 * Setting Product pushes the value into the view model, which the bindings read. Viewport size
 * changes queue UpdateNameMarquee on the dispatcher. It resets the name, measures it, and either
 * places the text still or starts a looping storyboard; at zero width it waits on LayoutUpdated
 * and retries.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ReactiveUI;
using Autofac;
using DisposableMixins = System.Reactive.Disposables.DisposableMixins;
using FrameworkElement = System.Windows.FrameworkElement;
using Plugin.App.Models.SailPlay;
using Plugin.Sdk.Wpf;
using Plugin.Sdk.Wpf.Services;
using Serilog;
using Splat;
using System.Globalization;
using System.Reactive.Disposables;
using Color = System.Windows.Media.Color;
using ILogger = Serilog.ILogger;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;

namespace Plugin.App.Wpf.Controls;

public partial class AddProductButton : UserControl, IViewFor<AddProductButtonViewModel>
{
    /// <summary>
    /// Backing store for ViewModel; the constructor fills it, and the IViewFor wrapper below reads
    /// and writes it.
    /// </summary>
    public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
        nameof(ViewModel), typeof(AddProductButtonViewModel), typeof(AddProductButton));
    
    /// <summary>
    /// Each change runs OnProductChanged, which copies the new value into the view model that all
    /// bindings read.
    /// </summary>
    public static readonly DependencyProperty ProductProperty = DependencyProperty.Register(
        nameof(Product), typeof(AddProductItem), typeof(AddProductButton),
        new PropertyMetadata(OnProductChanged));
    
    public AddProductButtonViewModel ViewModel
    {
        get => (AddProductButtonViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }
    
    object IViewFor.ViewModel
    {
        get => ViewModel;
        // Assigning an object that is not an AddProductButtonViewModel throws InvalidCastException
        // here.
        set => ViewModel = (AddProductButtonViewModel)value;
    }

    public AddProductItem Product
    {
        get => (AddProductItem) GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    /// <summary>
    /// The running looping name animation, or null while the name is static; StopNameMarquee stops
    /// and clears it.
    /// </summary>
    private Storyboard? _nameMarqueeStoryboard;
    /// <summary>
    /// True while OnNameViewportLayoutUpdated is attached, so a second zero-width pass does not
    /// subscribe it twice.
    /// </summary>
    private bool _nameMarqueeLayoutPending;
    private const double NameMarqueePauseSeconds = 0.55;
    /// <summary>
    /// Scroll time is overflow divided by this, floored at NameMarqueeMinScrollSeconds: 84 px takes
    /// 2 s, while 20 px is raised to 1.2 s.
    /// </summary>
    private const double NameMarqueePixelsPerSecond = 42.0;
    private const double NameMarqueeMinScrollSeconds = 1.2;
    private const double NameMarqueeEndPadding = 4.0;
    
    public AddProductButton()
    {
        InitializeComponent();
        // The view model keeps this view and gets the logger resolved from the plugin container.
        ViewModel = new AddProductButtonViewModel(this, PluginContext.Container.Resolve<ILogger>());

        // Bindings exist only while the control is activated; each is added to d and removed on
        // deactivation.
        this.WhenActivated(d =>
        {
            this.OneWayBind(ViewModel, x => x.Product.Name, x => x.ProductNameTextBlock.Text)
                .DisposeWith(d);
            
            // Zero modifiers shows "-"; otherwise "+ n" plus the noun form from Pluralize, so 3
            // takes the few form and 5 the many form.
            this.OneWayBind(ViewModel, x => x.Product.ModifierItems.Count, x => x.ProductModCountTextBlock.Text,
                    x => x switch
                    {
                        not 0 => $"+ {x} {Pluralize(x, "добавка", "добавки", "добавок")}",
                        _ => "-"
                    })
                .DisposeWith(d);
            
            // Invariant culture always uses a point separator and drops trailing zeros: 12.5 shows
            // "12.5", 12 shows "12".
            this.OneWayBind(ViewModel, x => x.Product.Price, x => x.ProductPriceTextBlock.Text,
                    x => x.ToString("0.##", CultureInfo.InvariantCulture))
                .DisposeWith(d);
            
            // This binding and the next are exact complements, so a blank or whitespace name shows
            // EmptyBorder instead of the button.
            this.OneWayBind(ViewModel, x => x.Product.Name, x => x.MainButton.Visibility,
                    x => !string.IsNullOrWhiteSpace(x) ? Visibility.Visible : Visibility.Collapsed)
                .DisposeWith(d);
            
            this.OneWayBind(ViewModel, x => x.Product.Name, x => x.EmptyBorder.Visibility,
                    x => !string.IsNullOrWhiteSpace(x) ? Visibility.Collapsed : Visibility.Visible)
                .DisposeWith(d);
            
            this.BindCommand(ViewModel, x => x.AddProductCommand, x => x.MainButton)
                .DisposeWith(d);
        });

        // The theme is applied only when a ResourceService is registered; otherwise both
        // null-conditionals skip it.
        var resourceService = Locator.Current?.GetService<ResourceService>();
        resourceService?.SetTheme(Resources);
    }

    /// <summary>
    /// Uses only the last two digits of the absolute count; 11–14 take many, then last digit 1
    /// takes one and 2–4 take few. So 21 gives one, 104 gives few, and 112 reduces to 12 and gives
    /// many.
    /// </summary>
    private string Pluralize(int count, string one, string few, string many)
    {
        count = Math.Abs(count) % 100;
        if (count is >= 11 and <= 14) return many;
        return (count % 10) switch
        {
            1 => one,
            2 or 3 or 4 => few,
            _ => many
        };
    }
    
    private static void OnProductChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        // A value that arrives while ViewModel is still null is dropped, not kept for later.
        if (((AddProductButton)sender)?.ViewModel != null)
            ((AddProductButton)sender).ViewModel.Product = (AddProductItem)e.NewValue;
    }

    private void OnNameViewportSizeChanged(object sender, SizeChangedEventArgs e)
    {
        ScheduleNameMarqueeUpdate();
    }

    private void ScheduleNameMarqueeUpdate()
    {
        // Queues two passes, at Loaded and then at ApplicationIdle priority, so a later layout is
        // seen too; each pass resets state first and simply recomputes.
        Dispatcher.BeginInvoke(new Action(UpdateNameMarquee), DispatcherPriority.Loaded);
        Dispatcher.BeginInvoke(new Action(UpdateNameMarquee), DispatcherPriority.ApplicationIdle);
    }

    private void UpdateNameMarquee()
    {
        // Skips the pass if the control is not loaded or the named parts are not created yet.
        if (!IsLoaded || NameViewport == null || ProductNameTextBlock == null)
            return;

        // Returns the text to natural width, no transform and the canvas origin, so the
        // measurement below sees its unscrolled size.
        StopNameMarquee();

        ProductNameTextBlock.Width = double.NaN;
        ProductNameTextBlock.RenderTransform = null;
        ProductNameTextBlock.RenderTransformOrigin = new Point(0, 0.5);
        Canvas.SetLeft(ProductNameTextBlock, 0);
        Canvas.SetTop(ProductNameTextBlock, 0);

        // Forces layout now so ActualWidth reflects the current size rather than a stale one.
        NameViewport.UpdateLayout();
        ProductNameTextBlock.UpdateLayout();

        var viewportWidth = NameViewport.ActualWidth;
        // A zero width means layout has not placed the viewport yet, so retry from LayoutUpdated;
        // the flag keeps to one subscription.
        if (viewportWidth <= 0)
        {
            if (!_nameMarqueeLayoutPending)
            {
                _nameMarqueeLayoutPending = true;
                NameViewport.LayoutUpdated += OnNameViewportLayoutUpdated;
            }
            return;
        }

        _nameMarqueeLayoutPending = false;
        NameViewport.LayoutUpdated -= OnNameViewportLayoutUpdated;

        if (string.IsNullOrEmpty(ProductNameTextBlock.Text))
            return;

        // Overflow adds end padding: 180 px text in a 150 px viewport gives 180 - 150 + 4 = 34 px
        // of scroll, while 147 px text gives 1 and stays still.
        var textWidth = MeasureNameTextWidth(ProductNameTextBlock.Text);
        var overflow = textWidth - viewportWidth + NameMarqueeEndPadding;
        var top = GetNameTextTopOffset();

        if (overflow <= 1.0)
        {
            ProductNameTextBlock.Width = double.NaN;
            Canvas.SetLeft(ProductNameTextBlock, 0);
            Canvas.SetTop(ProductNameTextBlock, top);
            return;
        }

        // The block is pinned to the full text width, and the animation then shifts it left by
        // overflow.
        ProductNameTextBlock.Width = textWidth;
        Canvas.SetLeft(ProductNameTextBlock, 0);
        Canvas.SetTop(ProductNameTextBlock, top);
        StartNameMarquee(overflow);
    }

    /// <summary>
    /// Centers the text vertically, using half the spare height, and clamps at 0 so text taller
    /// than the viewport sits at the top.
    /// </summary>
    private double GetNameTextTopOffset()
    {
        ProductNameTextBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        var textHeight = ProductNameTextBlock.DesiredSize.Height;
        return Math.Max(0, (NameViewport.ActualHeight - textHeight) / 2);
    }

    /// <summary>
    /// LayoutUpdated fires after every layout pass, so this ignores passes until the viewport has
    /// width, then detaches and reruns the update.
    /// </summary>
    private void OnNameViewportLayoutUpdated(object? sender, EventArgs e)
    {
        if (NameViewport.ActualWidth <= 0)
            return;

        NameViewport.LayoutUpdated -= OnNameViewportLayoutUpdated;
        _nameMarqueeLayoutPending = false;
        UpdateNameMarquee();
    }

    /// <summary>
    /// Prefers the width from an unbounded measure; if that gives 0, it lays the text out with the
    /// block's font and DPI instead, and the brush does not affect width.
    /// </summary>
    private double MeasureNameTextWidth(string text)
    {
        ProductNameTextBlock.Measure(new Size(double.PositiveInfinity, NameViewport.ActualHeight));
        var measured = ProductNameTextBlock.DesiredSize.Width;
        if (measured > 0)
            return measured;

        var formatted = new FormattedText(
            text,
            CultureInfo.CurrentUICulture,
            System.Windows.FlowDirection.LeftToRight,
            new Typeface(
                ProductNameTextBlock.FontFamily,
                ProductNameTextBlock.FontStyle,
                ProductNameTextBlock.FontWeight,
                ProductNameTextBlock.FontStretch),
            ProductNameTextBlock.FontSize,
            Brushes.White,
            System.Windows.Media.VisualTreeHelper.GetDpi(this).PixelsPerDip);
        return formatted.WidthIncludingTrailingWhitespace;
    }

    /// <summary>
    /// With 84 px overflow, scroll is 2 s. The name holds at 0 until 0.55 s, slides to -84 by 2.55
    /// s, holds until 3.1 s, slides back by 5.1 s, then repeats.
    /// </summary>
    private void StartNameMarquee(double overflow)
    {
        var translateTransform = new TranslateTransform();
        ProductNameTextBlock.RenderTransform = translateTransform;
        ProductNameTextBlock.RenderTransformOrigin = new Point(0, 0.5);

        var scrollSeconds = Math.Max(NameMarqueeMinScrollSeconds, overflow / NameMarqueePixelsPerSecond);
        var pauseStart = NameMarqueePauseSeconds;
        var scrollLeftEnd = pauseStart + scrollSeconds;
        var pauseEnd = scrollLeftEnd + NameMarqueePauseSeconds;
        var scrollBackEnd = pauseEnd + scrollSeconds;

        var animation = new DoubleAnimationUsingKeyFrames
        {
            RepeatBehavior = RepeatBehavior.Forever
        };

        // Discrete frames hold a position during the pauses; linear frames perform the two slides.
        animation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.Zero)));
        animation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(pauseStart))));
        animation.KeyFrames.Add(new LinearDoubleKeyFrame(-overflow, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(scrollLeftEnd))));
        animation.KeyFrames.Add(new DiscreteDoubleKeyFrame(-overflow, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(pauseEnd))));
        animation.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(scrollBackEnd))));

        Storyboard.SetTarget(animation, ProductNameTextBlock);
        // The path goes through RenderTransform to X, so it needs the TranslateTransform assigned
        // above.
        Storyboard.SetTargetProperty(
            animation,
            new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));

        _nameMarqueeStoryboard = new Storyboard();
        _nameMarqueeStoryboard.Children.Add(animation);
        _nameMarqueeStoryboard.Begin();
    }

    /// <summary>
    /// Also cancels any pending layout wait, so each UpdateNameMarquee pass starts with no
    /// animation and no subscription.
    /// </summary>
    private void StopNameMarquee()
    {
        _nameMarqueeStoryboard?.Stop();
        _nameMarqueeStoryboard = null;
        NameViewport.LayoutUpdated -= OnNameViewportLayoutUpdated;
        _nameMarqueeLayoutPending = false;
    }
}
