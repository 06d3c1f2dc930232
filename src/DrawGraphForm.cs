/*
 * Shows a list of 2-D points as a red scatter plot on a panel that fills the form. The constructor
 * stores the points, computes their bounding box once with FindMinMax, creates the drawing tools
 * and hooks the panel's Paint event. Every repaint then calls DrawGraph with that box, so the axes
 * and scale are rebuilt from the current panel size. Resizing re-fits the panel and invalidates
 * it, which triggers a fresh paint. The brushes, pens and font belong to the form and are released
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace LogisticGrowthEquation
{
   public class DrawGraphForm : Form
   {
      /// <summary>
      /// Bounding box of the data, filled once by FindMinMax and reused as the axis range on every
      /// paint.
      /// </summary>
      private double xMin, xMax, yMin, yMax;
      /// <summary>
      /// Diameter in pixels of each plotted dot.
      /// </summary>
      private int dot;
      /// <summary>
      /// Cached pts.Count; FindMinMax and DrawGraph loop up to it, so it must be set before either
      /// of them runs.
      /// </summary>
      private int n;
      private string title;
      private Brush brush, dotBrush; //graph
      private System.Drawing.Font font;
      private Pen pen1, pen2;
      private List<Point2d> pts;
      /// <summary>
      /// Single pass over the first n points. Starting from the opposite extremes means the first
      /// point sets both bounds, while an empty list leaves them at those starting values.
      /// </summary>
      private void FindMinMax()
      {
         xMin = yMin = double.MaxValue;
         xMax = yMax = double.MinValue;

         for (int i = 0; i < n; i++)
         {
            Point2d point = pts[i];
            double x = point.x;
            double y = point.y;
            if (x < xMin) xMin = x; if (x > xMax) xMax = x;
            if (y < yMin) yMin = y; if (y > yMax) yMax = y;
         }
      }
      private System.ComponentModel.IContainer components = null;
      public DrawGraphForm(int dot, string title, List<Point2d> pts)
      {
         // InitializeComponent must run first because it creates panel1, which LayOutTheForm
         // resizes and the Paint hook below attaches to.
         InitializeComponent();
         LayOutTheForm();
         this.dot = dot;
         this.title = title;
         this.pts = pts;
         // n has to be set before FindMinMax, which loops up to it.
         n = pts.Count;
         FindMinMax();

         brush = new SolidBrush(Color.Black);
         dotBrush = new SolidBrush(Color.Red);
         pen1 = new Pen(Color.Black);
         pen2 = new Pen(Color.Blue);
         font = new Font("Verdana", 8, FontStyle.Regular);
         panel1.Paint += new PaintEventHandler(this.PanelPaintHandler);
      }
      /// <summary>
      /// Draws the captions, a 9-by-9 grid with numeric labels and the data dots, mapping math
      /// coordinates (u0..u1, v0..v1) to panel pixels with one linear transform per axis.
      /// </summary>
      private void DrawGraph(float u0, float v0, float u1, float v1, Graphics g)
      {
         try
         {
            float xmin, ymin, xmax, ymax, dx, dy, dx1, dy1, H, V;
            float x0, y0, xe, ye, ax, ay;
            float left, right, top, bottom, skal_x, skal_y, bk_x, bk_y;
            string ss;
            xmin = u0;
            xmax = u1;
            ymin = v0;
            ymax = v1;
            dx = xmax - xmin;
            dy = ymax - ymin;
            // Eight equal intervals per axis give nine grid lines and nine labels.
            dx1 = dx / 8F;
            dy1 = dy / 8F;
            // math. -> phys.
            V = panel1.Height;
            // H is the panel width and V the height.
            H = panel1.Width;
            // The plot area is the middle 12/16 of the panel on each axis, leaving 2/16 margins
            // for the labels.
            left = 2 * H / 16;
            right = 14 * H / 16;
            top = 2 * V / 16;
            bottom = 14 * V / 16;
            // Pixel = skal * value + bk. For example, width 634 gives left 79.25 and right 554.75;
            // with x from 0 to 10, skal_x is 47.55 and x = 5 lands at 317, the centre.
            skal_x = (right - left) / dx;
            bk_x = left - skal_x * xmin;
            // Negative scale flips the y axis so larger values appear higher; ymax maps to the top
            // edge.
            skal_y = (top - bottom) / dy;
            bk_y = top - skal_y * ymax;
            x0 = xmin;
            y0 = ymin;
            float xph = 0; // x physical
            float yph = 0; // y physical

            ss = "Wykres wzrostu populacji";
            float string_width = g.MeasureString(ss, font).Width;
            float string_height = g.MeasureString(ss, font).Height;
            // The caption is centred horizontally, one text height below the top edge.
            g.DrawString(ss, font, brush, (H - string_width) /2, string_height); // x, y
            ss = "Krok czasowy";
            string_width = g.MeasureString(ss, font).Width;
            g.DrawString(ss, font, brush, left + (right - left - string_width) / 2, bottom + string_height + string_height);

            ss = title;
            string_width = g.MeasureString(ss, font).Width;
            // The title sits to the right of the plot area and is vertically centred on it.
            g.DrawString(ss, font, brush, right + string_width / 5, (float)(top + (bottom - top) / 2.0 - string_height / 2.0));

            // x axis
            for (int i = 0; i <= 8; i++)
            {
               xph = skal_x * x0 + bk_x;
               // Labels use two decimals, right-aligned in a five-character field.
               ss = String.Format("{0,5:0.00}", x0);
               g.DrawLine(pen1, xph, top, xph, bottom);
               string_width = g.MeasureString(ss, font).Width;
               g.DrawString(ss, font, brush, xph - string_width / 2, (float)(bottom + string_height / 2.0));
               x0 += dx1;
            }

            // y axis
            for (int i = 0; i <= 8; i++)
            {
               yph = skal_y * y0 + bk_y;
               ss = String.Format("{0,5:0.00}", y0);
               string_width = g.MeasureString(ss, font).Width;
               g.DrawLine(pen1, left, yph, right, yph);
               g.DrawString(ss, font, brush, (float)(left - string_width - string_width / 5.0), yph - string_height / 2);
               y0 += dy1;
            }

            // clip region
            g.SetClip(new RectangleF(left, top, right - left, bottom - top));

            // drawing points
            for (int i = 0; i < n; i++)
            {
               // The clip set just above keeps dots near the edges of the data range out of the
               // margins, so points at the minimum or maximum are drawn half cut off.
               xe = (float)pts[i].x;
               ye = (float)pts[i].y;
               ax = skal_x * xe + bk_x;
               ay = skal_y * ye + bk_y;
               // Each dot is centred on its data point.
               g.FillEllipse(dotBrush, ax - dot / 2F, ay - dot / 2F, dot, dot);
            }

         }
         catch (Exception ex)
         {
            // Any drawing failure is reported in a warning box instead of escaping the Paint
            // handler.
            MessageBox.Show(ex.ToString(), "Warning Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }
      private void LayOutTheForm()
      {
         // Stretches the panel over the whole client area and invalidates it, so DrawGraph
         // recomputes the scale for the new size.
         int width = this.ClientSize.Width;
         int height = this.ClientSize.Height;
         panel1.Width = width;
         panel1.Height = height;
         panel1.Location = new Point(0, 0);
         panel1.Invalidate();
      }
      protected void PanelPaintHandler(object sender, PaintEventArgs pa)
      {
         // The bounds are cast to float because DrawGraph works in single-precision GDI+
         // coordinates.
         DrawGraph((float)xMin, (float)yMin, (float)xMax, (float)yMax, pa.Graphics);
      }
      protected override void OnResize(EventArgs ea)
      {
         LayOutTheForm();
      }
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         if (disposing)
         {
            // These GDI+ objects were created in the constructor and are not in components, so
            // they must be released here explicitly.
            brush.Dispose();
            dotBrush.Dispose();
            pen1.Dispose();
            pen2.Dispose();
            font.Dispose();
         }
         base.Dispose(disposing);
      }
      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.panel1 = new System.Windows.Forms.Panel();
         this.SuspendLayout();
         // 
         // panel1
         // 
         this.panel1.Location = new System.Drawing.Point(13, 13);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(200, 100);
         this.panel1.TabIndex = 0;
         // 
         // DrawGraphForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(634, 614);
         this.Controls.Add(this.panel1);
         this.Name = "DrawGraphForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Wzrost populacji";
         this.ResumeLayout(false);

      }

      private System.Windows.Forms.Panel panel1;
      #endregion
   }
}
