/*
 * Tests the period list control on real WPF objects: each test runs its body on a fresh STA thread
 * and rethrows any failure on the test thread. One test shows a window and reads every TextBlock
 * under the first item's container. The others drive selection through SelectedIndex and use a
 * command that records its parameters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Xunit;

namespace Oblevel.Wpf.PeriodControl.Tests
{
    public class Period
    {
        public Period(string periodName, DateTime from, DateTime to)
        {
            PeriodName = periodName;
            From = from;
            To = to;
        }

        public string PeriodName { get; }
        public DateTime From { get; }
        public DateTime To { get; }
    }

    public class PeriodItemControlTests
    {
        private readonly Period[] periods =
        {
            new Period("Q1", new DateTime(2026, 1, 1), new DateTime(2026, 3, 31)),
            new Period("Q2", new DateTime(2026, 4, 1), new DateTime(2026, 6, 30))
        };

        /// <summary>
        /// Answers CanExecute with a fixed value and logs every Execute call, so a test can check
        /// both whether and with what the control ran it.
        /// </summary>
        private class RecordingCommand : ICommand
        {
            private readonly bool canExecute;

            public RecordingCommand(bool canExecute)
            {
                this.canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            /// <summary>
            /// Parameters in call order; empty means Execute never ran.
            /// </summary>
            public List<object> Executed { get; } = new List<object>();

            public bool CanExecute(object parameter)
            {
                return canExecute;
            }

            public void Execute(object parameter)
            {
                Executed.Add(parameter);
            }
        }

        // WPF controls must be made and used on an STA thread.
        private static void RunOnSta(Action body)
        {
            // Written on the worker thread and read only after Join, so no locking is needed.
            Exception error = null;
            var thread = new Thread(() =>
            {
                // Catching here keeps an exception from escaping the worker thread and ending the
                // test process.
                try { body(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Rethrows with the original stack trace, so the test fails where the body failed.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Collects TextBlock texts depth-first, a parent before its children, which fixes the
        /// order the assertion compares.
        /// </summary>
        private static List<string> TextsIn(DependencyObject element)
        {
            var texts = new List<string>();
            if (element is TextBlock textBlock)
                texts.Add(textBlock.Text);
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                texts.AddRange(TextsIn(VisualTreeHelper.GetChild(element, i)));
            return texts;
        }

        [Fact]
        public void ShowsEachPeriodsNameAndDates()
        {
            RunOnSta(() =>
            {
                var control = new PeriodItemControl { ItemsSource = periods };
                var window = new Window { Content = control };
                window.Show();
                try
                {
                    // Lets the bindings and the layout settle.
                    window.Dispatcher.Invoke(() => { }, DispatcherPriority.Background);
                    // Index 0 is the Q1 period.
                    var item = control.ItemContainerGenerator.ContainerFromIndex(0);

                    // The name comes first, then From and To as "dd.MM." joined by " - ".
                    Assert.Equal(new[] { "Q1", "01.01. - 31.03." }, TextsIn(item));
                }
                finally
                {
                    // Closing in finally keeps a failed assertion from leaving the window open on
                    // the thread.
                    window.Close();
                }
            });
        }

        [Fact]
        public void SelectingAPeriodExecutesTheCommandWithIt()
        {
            RunOnSta(() =>
            {
                var command = new RecordingCommand(true);
                var control = new PeriodItemControl { ItemsSource = periods, SelectionChangedCmd = command };

                // No window is shown; changing the index alone is expected to run the command,
                // with the item at index 1 as its parameter.
                control.SelectedIndex = 1;

                Assert.Equal(new object[] { periods[1] }, command.Executed);
            });
        }

        [Fact]
        public void SelectingRunsNoCommandThatCannotExecuteOrIsNotSet()
        {
            RunOnSta(() =>
            {
                var command = new RecordingCommand(false);
                var control = new PeriodItemControl { ItemsSource = periods, SelectionChangedCmd = command };

                control.SelectedIndex = 1;
                Assert.Empty(command.Executed);

                // With no command set, the test passes as long as changing the selection throws
                // nothing.
                control.SelectionChangedCmd = null;
                control.SelectedIndex = 0;
            });
        }
    }
}
