/*
 * Checks the converter that finds a date on an item by property name and formats it. Values are
 * passed in the order path, item, format through one helper.
 */
using System;
using System.Globalization;
using Oblevel.Wpf.PeriodControl.Infrastructure;
using Xunit;

namespace Oblevel.Wpf.PeriodControl.Tests
{
    public class DatePathMultiValueConverterTests
    {
        private readonly DatePathMultiValueConverter converter = new DatePathMultiValueConverter();
        private readonly Period period = new Period("Q1", new DateTime(2026, 1, 1), new DateTime(2026, 3, 31));

        private object Convert(params object[] values)
        {
            // InvariantCulture keeps the formatted text the same on every machine.
            return converter.Convert(values, typeof(string), null, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FormatsTheDateFoundByItsPath()
        {
            // Q1's From is 1 January 2026, so "dd.MM." gives "01.01.".
            Assert.Equal("01.01.", Convert("From", period, "dd.MM."));
        }

        [Fact]
        public void GivesEmptyTextForInputThatDoesNotFit()
        {
            // Cases in order: no format, a path that is not a string, a null item, an unknown
            // property, and a property that is not a DateTime.
            Assert.Equal("", Convert("From", period));
            Assert.Equal("", Convert(42, period, "dd.MM."));
            Assert.Equal("", Convert("From", null, "dd.MM."));
            Assert.Equal("", Convert("Until", period, "dd.MM."));
            Assert.Equal("", Convert("PeriodName", period, "dd.MM."));
        }
    }
}
