using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Schematics;
using DevExpress.XtraEditors;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The playback timeline: the scale slider is labelled with the scale choices, and the
    /// position slider keeps only its own labels.
    /// </summary>
    public class PlaybackTimelineControlTests
    {
        static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void TheScaleSliderShowsTheScaleChoices()
        {
            using (var timeline = new PlaybackTimelineControl())
            {
                var sliders = All(timeline).OfType<TrackBarControl>().ToList();
                var scale = sliders.Single(s => s.Name == "trackBarTimelineRange");
                var position = sliders.Single(s => s.Name == "trackBarTimeline");

                Assert.Equal(new[] { "10 Minutes", "30 Minutes", "1 Hour", "2 Hours", "6 Hours", "12 Hours", "18 Hours", "1 Day", "4 Days", "1 Week", "2 Weeks", "4 Weeks" },
                    scale.Properties.Labels.Select(l => l.Label));
                Assert.Equal(new[] { "12:00", "23:59", "00:00" }, position.Properties.Labels.Select(l => l.Label));
            }
        }
    }
}
