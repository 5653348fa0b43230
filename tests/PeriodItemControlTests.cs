using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Input;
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

        private class RecordingCommand : ICommand
        {
            private readonly bool canExecute;

            public RecordingCommand(bool canExecute)
            {
                this.canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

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
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        [Fact]
        public void SelectingAPeriodExecutesTheCommandWithIt()
        {
            RunOnSta(() =>
            {
                var command = new RecordingCommand(true);
                var control = new PeriodItemControl { ItemsSource = periods, SelectionChangedCmd = command };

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

                control.SelectionChangedCmd = null;
                control.SelectedIndex = 0;
            });
        }
    }
}
