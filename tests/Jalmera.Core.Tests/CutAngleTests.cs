/*
 * Checks that both CutAngle.Type and CutAngle._Type, at ratio 0.1 on a 120×60 panel, leave a
 * region that excludes the top-left pixel but keeps the centre point (60,30).
 */
using System;
using System.Windows.Forms;
using Jalmera.Core;
using Xunit;

namespace Jalmera.Core.Tests
{
    public class CutAngleTests
    {
        [Fact]
        public void TypeAndUnderscoreTypeCutTheCornersOnly()
        {
            CutAngle cut = new CutAngle();
            foreach (Action<Control, double> type in new Action<Control, double>[] { cut.Type, cut._Type })
            {
                using (Panel panel = new Panel { Width = 120, Height = 60 })
                {
                    type(panel, 0.1);
                    Assert.False(panel.Region.IsVisible(0, 0));
                    Assert.True(panel.Region.IsVisible(60, 30));
                }
            }
        }
    }
}
