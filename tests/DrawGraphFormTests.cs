using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not safe to drive from two test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LogisticGrowthEquation.Tests
{
   public class DrawGraphFormTests
   {
      // Renders the form's panel into a bitmap; DrawToBitmap raises its Paint handler.
      private static Bitmap Render(DrawGraphForm form)
      {
         Control panel = form.Controls[0];
         Bitmap bmp = new Bitmap(panel.Width, panel.Height);
         panel.DrawToBitmap(bmp, new Rectangle(0, 0, panel.Width, panel.Height));
         return bmp;
      }

      // Tells whether the pixel where (x, y) maps in the plot area, 2/16 to 14/16 of the panel,
      // y flipped, is red.
      internal static bool IsRedAt(DrawGraphForm form, double x, double y, double xMin, double xMax, double yMin, double yMax)
      {
         using (Bitmap bmp = Render(form))
         {
            float left = 2F * bmp.Width / 16, right = 14F * bmp.Width / 16;
            float top = 2F * bmp.Height / 16, bottom = 14F * bmp.Height / 16;
            double u = left + (x - xMin) / (xMax - xMin) * (right - left);
            double v = bottom - (y - yMin) / (yMax - yMin) * (bottom - top);
            // A point on the plot area's edge is read at the nearest pixel whose centre lies
            // inside it, where the dots are clipped.
            int px = Math.Min((int)u, (int)Math.Ceiling(right - 0.5) - 1);
            int py = Math.Max((int)v, (int)Math.Floor(top + 0.5));
            Color c = bmp.GetPixel(px, py);
            return c.R == 255 && c.G == 0 && c.B == 0;
         }
      }

      // Width in pixels of the dark ink within 40 pixels of column cx, in rows y0 to y1.
      private static int InkWidth(Bitmap bmp, int cx, int y0, int y1)
      {
         int lo = int.MaxValue, hi = int.MinValue;
         for (int y = y0; y < y1; y++)
            for (int x = cx - 40; x <= cx + 40; x++)
               if (bmp.GetPixel(x, y).R < 128) { lo = Math.Min(lo, x); hi = Math.Max(hi, x); }
         return hi - lo;
      }

      [Fact]
      public void LabelsTheXTicksWithX()
      {
         List<Point2d> pts = new List<Point2d>();
         for (int i = 0; i <= 4; i++)
            pts.Add(new Point2d { x = 2500 * i, y = i });
         using (DrawGraphForm form = new DrawGraphForm(4, "y", pts))
         using (Bitmap bmp = Render(form))
         {
            int bottom = 14 * bmp.Height / 16;
            // The labels sit below the plot area: "10000.00" at its right edge is three digits
            // wider than " 0.00" at its left edge.
            int first = InkWidth(bmp, 2 * bmp.Width / 16, bottom + 6, bottom + bmp.Height / 16);
            int last = InkWidth(bmp, 14 * bmp.Width / 16, bottom + 6, bottom + bmp.Height / 16);
            Assert.True(last > first + 10, first + " " + last);
         }
      }

      [Fact]
      public void PlotsEachPointCentredOnItsPositionAndReplotsOnResize()
      {
         List<Point2d> pts = new List<Point2d>();
         for (int i = 0; i <= 4; i++)
            pts.Add(new Point2d { x = i, y = i * i });
         using (DrawGraphForm form = new DrawGraphForm(4, "y", pts))
         {
            Assert.Equal(form.ClientSize, form.Controls[0].Size);
            Assert.True(IsRedAt(form, 2, 4, 0, 4, 0, 16));
            // The last point lies on the plot area's top-right corner.
            Assert.True(IsRedAt(form, 4, 16, 0, 4, 0, 16));

            form.ClientSize = new Size(640, 320);
            Assert.Equal(new Size(640, 320), form.Controls[0].Size);
            Assert.True(IsRedAt(form, 2, 4, 0, 4, 0, 16));
            Assert.True(IsRedAt(form, 4, 16, 0, 4, 0, 16));
         }
      }
   }
}
