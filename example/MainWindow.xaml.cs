/*
 * Fills the example window's period list with the four quarters of one year and gives the list a
 * command that copies a selected period's name into the window title. Period is the plain data
 * item the list shows, and ShowPeriodCommand holds the window it writes to.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Oblevel.Wpf.PeriodControl.Example
{
    public class Period
    {
        public string PeriodName { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }

    /// <summary>
    /// Shows the selected period's name in the window's title.
    /// </summary>
    public class ShowPeriodCommand : ICommand
    {
        private readonly Window window;

        public ShowPeriodCommand(Window window)
        {
            this.window = window;
        }

        /// <summary>
        /// Handlers are dropped, so no listener is ever told to query CanExecute again; the answer
        /// depends only on the parameter.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            // Null or any non-Period parameter gives false.
            return parameter is Period;
        }

        public void Execute(object parameter)
        {
            // The cast assumes CanExecute was checked first; any other parameter type throws here.
            window.Title = ((Period)parameter).PeriodName;
        }
    }

    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Periods.ItemsSource = new[]
            {
                new Period { PeriodName = "Q1", From = new DateTime(2026, 1, 1), To = new DateTime(2026, 3, 31) },
                new Period { PeriodName = "Q2", From = new DateTime(2026, 4, 1), To = new DateTime(2026, 6, 30) },
                new Period { PeriodName = "Q3", From = new DateTime(2026, 7, 1), To = new DateTime(2026, 9, 30) },
                new Period { PeriodName = "Q4", From = new DateTime(2026, 10, 1), To = new DateTime(2026, 12, 31) }
            };
            // Set after ItemsSource so the command is in place before the user can select
            // anything.
            Periods.SelectionChangedCmd = new ShowPeriodCommand(this);
        }
    }
}
