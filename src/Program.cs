using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace LogisticGrowthEquation
{
   /// <summary>
   /// Solves dN/dt = r*N*(1 - N/K) from t = 0 to T with N(0) = N0 and plots n samples.
   /// Arguments, all optional, in this order: r K N0 T n.
   /// </summary>
   static class Program
   {
      [STAThread]
      static void Main(string[] args)
      {
         Application.Run(CreateForm(args));
      }
      internal static DrawGraphForm CreateForm(string[] args)
      {
         // r, K, N0, T, n
         double[] v = { 0.1, 1000, 10, 100, 100 };
         for (int i = 0; i < args.Length && i < v.Length; i++)
            v[i] = double.Parse(args[i], CultureInfo.InvariantCulture);
         double r = v[0], K = v[1];
         List<Point2d> pts = new FirstOrder().CalculatePoints(0, v[3], v[2], (int)v[4], (t, N) => r * N * (1 - N / K));
         return new DrawGraphForm(4, "N(t)", pts);
      }
   }
}
