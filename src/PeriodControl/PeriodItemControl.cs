using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Oblevel.Wpf.PeriodControl
{
    /// <summary>
    /// Control used to select period defined in list using <see cref="ItemsControl.ItemsSource"/> property.
    /// When the selection changes, <see cref="SelectionChangedCmd"/> is executed with the selected item.
    /// </summary>
    public class PeriodItemControl : ListBox
    {
        #region --Dependency properties--

        /// <summary>
        /// Period can bind to return <see cref="ICommand"/> which will be executed
        /// when period selection is changed.
        /// </summary>
        public static readonly DependencyProperty SelectionChangedCmdProperty =
            DependencyProperty.Register("SelectionChangedCmd",
                typeof(ICommand),
                typeof(PeriodItemControl),
                new FrameworkPropertyMetadata(null)
                {
                    BindsTwoWayByDefault = true
                });

        /// <summary>
        /// String value which represents period name path in item source.
        /// Defaults to "PeriodName".
        /// </summary>
        public static readonly DependencyProperty PeriodNamePathProperty =
            DependencyProperty.Register("PeriodNamePath",
                typeof(string),
                typeof(PeriodItemControl),
                 new FrameworkPropertyMetadata("PeriodName"));

        /// <summary>
        /// String value which represents period start date path in item source.
        /// Defaults to "From". Should contain <see cref="DateTime"/> property.
        /// </summary>
        public static readonly DependencyProperty DateFromPathProperty =
            DependencyProperty.Register("DateFromPath",
                typeof(string),
                typeof(PeriodItemControl),
                 new FrameworkPropertyMetadata("From"));

        /// <summary>
        /// String value which represents period end date path in item source.
        /// Defaults to "To". Should contain <see cref="DateTime"/> property.
        /// </summary>
        public static readonly DependencyProperty DateToPathProperty =
           DependencyProperty.Register("DateToPath",
               typeof(string),
               typeof(PeriodItemControl),
                new FrameworkPropertyMetadata("To"));
        /// <summary>
        /// Date format string value.
        /// Defaults to "dd.MM.". Should contain only date formats.
        /// </summary>
        public static readonly DependencyProperty DateFormatProperty =
           DependencyProperty.Register("DateFormat",
               typeof(string),
               typeof(PeriodItemControl),
                new FrameworkPropertyMetadata("dd.MM."));

        /// <summary>
        /// Date format string separator value.
        /// Defaults to " - ".
        /// </summary>
        public static readonly DependencyProperty DateSeparatorProperty =
           DependencyProperty.Register("DateSeparator",
               typeof(string),
               typeof(PeriodItemControl),
                new FrameworkPropertyMetadata(" - "));
        #endregion

        static PeriodItemControl()
        {
            // Makes WPF look up the theme style keyed by this type; without it the plain ListBox
            // style applies.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PeriodItemControl),
                 new FrameworkPropertyMetadata(typeof(PeriodItemControl)));
        }
        /// <summary>
        /// Create new instance of <see cref="PeriodItemControl"/> control.
        /// </summary>
        public PeriodItemControl()
        {
            // The control listens to its own event, so every selection change, including clearing
            // the selection, reaches the command.
            this.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~PeriodItemControl()
        {
            this.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
        }

        /// <summary>
        /// Gets or sets <see cref="ICommand"/> which will be executed when
        /// period selection is changed.
        /// </summary>
        public ICommand SelectionChangedCmd
        {
            get { return (ICommand)GetValue(SelectionChangedCmdProperty); }
            // The property binds two-way by default, so assigning here also writes the command
            // back to a two-way bound source.
            set { SetValue(SelectionChangedCmdProperty, value); }
        }

        /// <summary>
        /// String value which represents period name path in item source.
        /// Defaults to "PeriodName".
        /// </summary>
        public string PeriodNamePath
        {
            get { return GetValue(PeriodNamePathProperty) as string; }
            set { this.SetValue(PeriodNamePathProperty, value); }
        }

        /// <summary>
        /// String value which represents period start date path in item source.
        /// Defaults to "From". Should contain <see cref="DateTime"/> property.
        /// </summary>
        public string DateFromPath
        {
            // If used as the path for DatePathMultiValueConverter, this must be one property name
            // on the item that returns DateTime; otherwise the text is empty.
            get { return GetValue(DateFromPathProperty) as string; }
            set { this.SetValue(DateFromPathProperty, value); }
        }

        /// <summary>
        /// String value which represents period end date path in item source.
        /// Defaults to "To". Should contain <see cref="DateTime"/> property.
        /// </summary>
        public string DateToPath
        {
            get { return GetValue(DateToPathProperty) as string; }
            set { this.SetValue(DateToPathProperty, value); }
        }
        /// <summary>
        /// Date format string value.
        /// Defaults to "dd.MM.". Should contain only date formats.
        /// </summary>
        public string DateFormat
        {
            // Custom format characters apply: with "dd.MM." the date 5 March renders as "05.03.",
            // the dots being literal.
            get { return GetValue(DateFormatProperty) as string; }
            set { this.SetValue(DateFormatProperty, value); }
        }
        /// <summary>
        /// Date format string separator value.
        /// Defaults to " - ".
        /// </summary>
        public string DateSeparator
        {
            get { return GetValue(DateSeparatorProperty) as string; }
            set { this.SetValue(DateSeparatorProperty, value); }
        }
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no command bound, selection changes have no further effect.
            if (SelectionChangedCmd == null)
                return;
            // SelectedItem is null after the selection is cleared, so the command receives null.
            // With several items selected, only the first is passed. If CanExecute returns false,
            // the change is not forwarded and nothing reports it.
            if (SelectionChangedCmd.CanExecute(this.SelectedItem))
                SelectionChangedCmd.Execute(this.SelectedItem);
        }
    }
}
