/*
 * Turns a histogram DataTable into stacked-column series on a Windows Forms chart, and formats the
 * rates, durations and labels shown with it. BuildHistogram reads each row as one bin: start in
 * column 1, end in column 2, total count in column 3, and per-group counts from column 4 on. It
 * adds one point per bin to every series and returns the covered range in a HistogramResult. The
 * remaining helpers build tooltip text, series names and enum description lists.
 */
using System;
using IXLAVO.ORM;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace App.Maintenance
{
    public sealed class ChartHelper
    {
        public ChartHelper()
        {

        }

        /// <summary>
        /// Summary of a built histogram. Start and BinWidth come from the first row, End is the
        /// last row's start plus its width, and TotalCount sums column 3 over all rows.
        /// </summary>
        public sealed class HistogramResult
        {
            private DateTime start;

            /// <summary>
            /// Gets or sets the start.
            /// </summary>
            /// <value>The start.</value>
            public DateTime Start
            {
                get { return start; }
                set { start = value; }
            }

            private DateTime end;

            /// <summary>
            /// Gets or sets the end.
            /// </summary>
            /// <value>The end.</value>
            public DateTime End
            {
                get { return end; }
                set { end = value; }
            }

            private TimeSpan binWidth;

            /// <summary>
            /// Gets or sets the bin width.
            /// </summary>
            /// <value>The width of the bin.</value>
            public TimeSpan BinWidth
            {
                get { return binWidth; }
                set { binWidth = value; }
            }

            private int totalCount;

            /// <summary>
            /// Gets or sets the total count of entries.
            /// </summary>
            /// <value>The total count.</value>
            public int TotalCount
            {
                get { return totalCount; }
                set { totalCount = value; }
            }
        }

        /// <summary>
        /// Needs at least four columns, with columns 1 and 2 convertible to DateTime and the count
        /// columns to int. An empty table yields empty series, Start at default(DateTime), End at
        /// the current time and TotalCount 0.
        /// </summary>
        public static ChartHelper.HistogramResult BuildHistogram(Chart chart, DataTable table)
        {
            ChartHelper.HistogramResult result = new
                ChartHelper.HistogramResult();

            // Existing series are removed first, so repeated calls replace the chart rather than
            // add to it.
            chart.Series.Clear();
            List<string> columns = new List<string>();
            for (int k = 4; k < table.Columns.Count; k++)
            {
                columns.Add(table.Columns[k].ColumnName);
            }
            // Without group columns, the total count column becomes the single series.
            if (columns.Count < 1) columns.Add(table.Columns[3].ColumnName);

            var seriesList = new List<Series>();
            foreach (var column in columns)
            {
                // A column such as "EventDoorOpen" becomes the series name "Door Open", while Tag
                // keeps the raw column name so each row's value can be looked up by it.
                seriesList.Add(new Series(SplitPascalCase(column,true).Replace(
                    "Event", "").Trim()) { Tag = column, ChartType = SeriesChartType.StackedColumn });
            }
            bool first = true;
            int total = 0;
            DateTime start = DateTime.Now;
            TimeSpan width = TimeSpan.FromSeconds(0);

            foreach (DataRow dataRow in table.Rows)
            {
                start = Convert.ToDateTime(dataRow[1]);
                DateTime end = Convert.ToDateTime(dataRow[2]);
                int count = Convert.ToInt32(dataRow[3]);

                total += count;
                width = end - start;

                // Bins wider than 30 hours are labelled by date, shorter ones by time of day.
                string x = string.Format("{0}", width.TotalHours > 30 ? start.ToShortDateString() : start.ToShortTimeString());
                // Only the first row sets Start and BinWidth; later rows' widths are not compared
                // with it.
                if (first)
                {
                    result.Start = start;
                    result.BinWidth = width;
                }
                // Build tooltip string.
                string tooltip = string.Format(
                    "{0}" + "{1} events/h" + "{0}" + "{2} total" + "{0}" + "{3}"+"{0}"+ "{4} *",
                    Environment.NewLine, FormatRate(count, width), count, start.ToString("f"),
                    FormatDuration(width));

                foreach (var series in seriesList)
                {
                    var dp = new DataPoint();
                    int value = Convert.ToInt32(dataRow[(string)series.Tag]);
                    dp.SetValueXY(x, value);
                    dp.ToolTip = tooltip + string.Format("{0}" + "{1}: {2} total" + "{0}" + "{3}", Environment.NewLine, series.Name, value, FormatRate(value, width));
                    series.Points.Add(dp);
                }

                first = false;
            }

            // Here start and width still hold the last row's values, so End is the end of the
            // final bin.
            result.End = start + width;
            result.TotalCount = total;
            foreach (var series in seriesList)
            {
                chart.Series.Add(series);
            }

            chart.ResetAutoValues();
            return result;
        }

        /// <summary>
        /// Picks the largest unit in which the rate exceeds 1, and each divisor is held to at least
        /// 1 so short spans never divide by zero. For example, 30 events over one hour give about
        /// 0.008/s and 0.5/min, so the result is "30 events/h".
        /// </summary>
        public static string FormatRate(int count, TimeSpan span)
        {
            double perSecond = count / Math.Max(1, span.TotalSeconds);
            if (perSecond > 1) return string.Format("{0} events/s", perSecond);
            double perMinute = count / Math.Max(1, span.TotalMinutes);
            if (perMinute > 1) return string.Format("{0} events/min", perMinute);
            double perHour = count / Math.Max(1, span.TotalHours);
            if (perHour > 1) return string.Format("{0} events/h", perHour);
            // Both operands are int here, so the per-day rate is truncated: 5 events over 10 days
            // give "0 events/day".
            return string.Format("{0} events/day", count / Math.Max(1, span.Days));
        }

        public static string FormatDuration(TimeSpan span)
        {
            // For seven days or more, whole weeks and the remaining days are printed, so 15 days
            // reads "2 weeks 1 days".
            if (span.TotalDays >= 7) return string.Format("{0} weeks {1} days", (int)span.TotalDays / 7, (int)span.TotalDays % 7);
            if (span.TotalDays >= 1) return string.Format("{0} days {1} hours", (int)span.TotalDays, span.Hours);
            if (span.TotalHours >= 1) return string.Format("{0} hours {1} minutes", (int)span.TotalHours, span.Minutes);
            // Below two minutes only seconds are shown, so 90 seconds reads "90 seconds".
            if (span.TotalMinutes >= 2) return string.Format("{0} minutes {1} seconds", (int)span.TotalMinutes, span.Seconds);
            return string.Format("{0} seconds", (int)span.TotalSeconds);
        }

        /// <summary>
        /// Utility function which converts a "camel case" string into a normal string with space
        /// in between words. 
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="splitAcronyms">Whether to split before the last capital of an upper-case run.</param>
        /// <returns>System.String.</returns>
        public static string SplitPascalCase(string text, bool splitAcronyms = true)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }
            // Each character gains at most one leading space, so twice the length is always
            // enough.
            StringBuilder builder = new StringBuilder((text.Length * 2));
            builder.Append(text[0]);
            for (int i = 1; i < text.Length; i++)
            {
                if (char.IsUpper(text[i]))
                {
                    // Because && binds tighter than ||, a space goes before a capital that follows
                    // a character that is neither a space nor upper case. With splitAcronyms, a
                    // space also goes before the last capital of an upper-case run when a
                    // non-capital follows, so "EventXMLParse" becomes "Event XML Parse".
                    if ((text[i - 1] != ' ') && !char.IsUpper(text[i - 1]) || 
                        (splitAcronyms && char.IsUpper(text[i-1]) && i < text.Length - 1 && !char.IsUpper(text[i+1])))
                    {
                        builder.Append(' ');
                    }
                }
                builder.Append(text[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Utility function which gets the value of a description attribute of an enum item.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>string.</returns>
        public static string GetDescription(Enum value)
        {
            // Finds the enum field named by value.ToString() and returns its first
            // DescriptionAttribute text, falling back to that name.
            object[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length != 0)
            {
                return ((DescriptionAttribute)attributes[0]).Description;
            }
            return value.ToString();
        }

        /// <summary>
        /// Utility function which gets a list of description attribute values for an enum.
        /// </summary>
        /// <param name="enumType">The enum type.</param>
        /// <returns>Collection&lt;System.String&gt;.</returns>
        public static IEnumerable<string> GetEnumDescriptions(Type enumType)
        {
            Collection<string> descriptions = new Collection<string>();
            // The order follows Enum.GetValues, which sorts by underlying value, so list positions
            // match the values only when those run 0, 1, 2 and so on.
            foreach (Enum item in Enum.GetValues(enumType))
            {
                descriptions.Add(GetDescription(item));
            }
            return descriptions;
        }
    }
}
