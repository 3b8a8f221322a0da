/*
 * Clips a WinForms control to a rectangle with softened corners by tracing its outline as a closed
 * spline and assigning the result as the control's Region. Both methods build the same 24-point
 * outline from the control's current Width and Height, so they must be called again after a resize
 * for the clip to follow the new size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalmera.Core
{
    /// <summary>
    /// 让控件切割出圆角
    /// </summary>
    public class CutAngle
    {
        /// <summary>
        /// Each corner uses six points that step from 6 pixels along one edge to 6 pixels along the
        /// next, such as (0,6), (0,5), (1,3), (3,1), (5,0), (6,0) at the top left. On a 100x40
        /// control, the straight top edge therefore spans x 6 to 94. Controls narrower or shorter
        /// than 12 pixels put these points out of order.
        /// </summary>
        public void _Type(Control sender, double tension)
        {
            GraphicsPath path = new GraphicsPath();
            Point[] points = new Point[]{
                new Point(0, 6),
                new Point(0, 5),
                new Point(1, 3),
                new Point(3, 1),
                new Point(5, 0),
                new Point(6, 0),
                new Point(sender.Width - 6, 0),
                new Point(sender.Width - 5, 0),
                new Point(sender.Width - 3, 1),
                new Point(sender.Width - 1, 3),
                new Point(sender.Width, 5),
                new Point(sender.Width, 6),
                new Point(sender.Width, sender.Height - 6),
                new Point(sender.Width, sender.Height - 5),
                new Point(sender.Width - 1, sender.Height - 3),
                new Point(sender.Width - 3, sender.Height - 1),
                new Point(sender.Width - 5, sender.Height),
                new Point(sender.Width - 6, sender.Height),
                new Point(6, sender.Height),
                new Point(5, sender.Height),
                new Point(3, sender.Height - 1),
                new Point(1, sender.Height - 3),
                new Point(0, sender.Height - 5),
                new Point(0, sender.Height - 6),
            }; //可分割圆弧的点阵
            // A tension of 0 joins the points with straight segments and gives bevelled corners.
            // Larger values bend the curve through the points and round the corners more.
            path.AddClosedCurve(points, (float)tension); //通过设置的点阵与弧度添加到path中
            sender.Region = new Region(path); //关键一步，让控件根据Path进行绘制窗口区域，多余部分切割掉
            path.Dispose();
        }

        /// <summary>
        /// Builds the same outline and region as _Type for the same control and tension.
        /// </summary>
        public void Type(Control sender, double tension)
        {
            GraphicsPath path = new GraphicsPath();
            Point[] points = new Point[]{
                new Point(0, 6),
                new Point(0, 5),
                new Point(1, 3),
                new Point(3, 1),
                new Point(5, 0),
                new Point(6, 0),
                new Point(sender.Width - 6, 0),
                new Point(sender.Width - 5, 0),
                new Point(sender.Width - 3, 1),
                new Point(sender.Width - 1, 3),
                new Point(sender.Width, 5),
                new Point(sender.Width, 6),
                new Point(sender.Width, sender.Height - 6),
                new Point(sender.Width, sender.Height - 5),
                new Point(sender.Width - 1, sender.Height - 3),
                new Point(sender.Width - 3, sender.Height - 1),
                new Point(sender.Width - 5, sender.Height),
                new Point(sender.Width - 6, sender.Height),
                new Point(6, sender.Height),
                new Point(5, sender.Height),
                new Point(3, sender.Height - 1),
                new Point(1, sender.Height - 3),
                new Point(0, sender.Height - 5),
                new Point(0, sender.Height - 6),
            }; //可分割圆弧的点阵
            path.AddClosedCurve(points, (float)tension); //通过设置的点阵与弧度添加到path中
            sender.Region = new Region(path); //关键一步，让控件根据Path进行绘制窗口区域，多余部分切割掉
            path.Dispose();
        }
    }
}
