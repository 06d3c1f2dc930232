/*
 * Checks the solver against the logistic equation's closed-form solution: it starts from the exact
 * value at a and compares each of the n returned samples, which lie at a+h through b and never at
 * a itself.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace LogisticGrowthEquation.Tests
{
   public class FirstOrderTests
   {
      // dN/dt = r*N*(1 - N/K) has the solution N(t) = K / (1 + (K/N0 - 1)*e^(-r*t)).
      internal static double Logistic(double r, double K, double N0, double t)
      {
         return K / (1 + (K / N0 - 1) * Math.Exp(-r * t));
      }

      [Theory]
      [InlineData(0.0, 100.0, 100)]   // forward
      [InlineData(100.0, 0.0, 50)]    // backward (b < a): the step logic's other direction
      public void CalculatePointsSamplesTheSolutionAtNEvenlySpacedPoints(double a, double b, int n)
      {
         double r = 0.1, K = 1000, N0 = 10;
         List<Point2d> pts = new FirstOrder().CalculatePoints(a, b, Logistic(r, K, N0, a), n, (t, N) => r * N * (1 - N / K));

         Assert.Equal(n, pts.Count);
         // h is negative when b < a, so expected times run downward: a=100, b=0, n=50 gives h=-2
         // and samples at 98, 96, … 0.
         double h = (b - a) / n;
         for (int i = 1; i <= n; i++)
         {
            Assert.Equal(a + h * i, pts[i - 1].x, 12);
            Assert.Equal(Logistic(r, K, N0, pts[i - 1].x), pts[i - 1].y, 1e-9);
         }
      }
   }
}
