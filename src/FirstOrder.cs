/*
 * Produces a numerical solution of a first-order equation y' = fxy(x, y) with y(a) = ya, sampled
 * at n evenly spaced x values from a + (b - a)/n to b. CalculatePoints walks the sample points in
 * sequence and calls Solve, which runs the adaptive stepper rk1 from the previous sample to the
 * next one. State carried between these calls lives in the array d: the last x and y and the
 * suggested step size. The calls must therefore run in order, with fi = 1 on the first. The array
 * e holds the relative and absolute tolerances.
 */
using System;
using System.Collections.Generic;

namespace LogisticGrowthEquation
{

    /// <summary>
    /// Plain x, y pair used both as solver output and as a plotted point.
    /// </summary>
    public struct Point2d
    {
        public double x, y;
    }
    class FirstOrder
    {
        /// <summary>
        /// d[1] counts forced steps, d[2] holds the suggested step, and d[3] and d[4] hold the last
        /// reached x and y. e[1] and e[2] are the relative and absolute tolerances. Index 0 is
        /// unused in both arrays.
        /// </summary>
        private double[] d, e;

        public List<Point2d> CalculatePoints(double a, double b, double ya,int n,Func<double,double, double> fxy)
        {
            // Example: a = 0, b = 10, n = 5 gives h = 2 and samples at 2, 4, 6, 8 and 10; x = a
            // itself is not emitted.
            double h = (b - a) / n;
            double xp, yp;
            int fi = 1;
            Point2d point;
            List<Point2d> pt = new List<Point2d>();
            d = new double[5];
            e = new double[3];
            e[1] = 1e-12;
            e[2] = 1e-10;
            for (int i = 1; i <= n; i++)
            {
               // Only the first sample resets the solver to (a, ya); later samples continue from
               // where the previous call stopped.
               fi = ((i == 1) ? 1 : 0);
              
                xp = a + h * i;
                point = new Point2d();

                point.x = xp;
                // The a passed here matters only when fi is 1; otherwise rk1 starts from d[3].
                yp = Solve(ref xp, a, xp, ya, fi, fxy);
                point.y = yp;
                pt.Add(point);
            }

            return pt;
         }
        private  double Solve(ref double x, double a, double b, double ya, int fi, Func<double, double, double> fxy)
        {
            double y=0.0;
            rk1(ref x, a, b, ref y, ya, fxy, e, d, fi);

            return y;
        }
        /// <summary>
        /// Integrates from the stored point (d[3], d[4]) to x = b with adaptive step control,
        /// leaving the final x and y both in the ref arguments and in d for the next call.
        /// </summary>
        private void rk1(ref double x, double a, double b, ref double y, double ya, Func<double, double, double> fxy, double[] e, double[] d,int fi )
        {

            int stop = 0;
            int lost;
            int progress;
            int errorTooLarge;
            int ipr;
            double dpr;
            double cpr;
            double epr;
            double r;
            double xpr;
            double ypr;
            double rkf1;
            double rkf2;
            double rkf3;
            double rkf4;
            double rkf5;
            double utr;
            double wtr;
            double h1, h2, h;
            double skz;
            double reda = 0;
            double pru;
            double prevPru = 0;
            double factor;
            if (fi == 1)
            {
                d[3] = a;
                d[4] = ya;
            }
            d[1] = 0;
            xpr = d[3];
            ypr = d[4];
            // On a fresh start, the first trial step spans the whole interval.
            if (fi == 1) d[2] = b - d[3];
            r = h = Math.Abs(d[2]);
            if (b - xpr < 0) h = -h;
            epr = Math.Abs(b - xpr);
            // cpr is the smallest allowed step, scaled by the interval length plus a floor. h1 and
            // h2 spread the tolerances per unit of interval, so skz below scales with the step.
            cpr = epr * e[1] + e[2];
            h1 = e[1] / epr;
            h2 = e[2] / epr;
            dpr = 1;
            ipr = 1;
            // With fi = 1, the first pass skips the step-size checks and tries h = b - a directly
            // as the final step.
            if (fi == 1)
            {
                stop = 1;
                ipr = 0;
            }
            while (true)
            {
                if (ipr == 1)
                {
                    r = Math.Abs(h);
                    if (r < cpr)
                    {
                        h = (h > 0) ? cpr : -cpr;
                        r = cpr;
                    }
                    // lost and progress agree only when h would reach or pass b in its own
                    // direction. The step is then clipped to land exactly on b, and the unclipped
                    // h is saved in d[2] as the next call's starting guess.
                    lost = (h >= b - xpr) ? 1 : 0;
                    progress = (h >= 0) ? 1 : 0;
                    if ((lost == 1 && progress == 1) || (lost != 1 && progress != 1))
                    {
                        d[2] = h;
                        stop = 1;
                        h = b - xpr;
                        r = Math.Abs(h);
                    }
                    else
                        stop = 0;
                }
                ipr = 1;
                x = xpr;
                y = ypr;
                // Five Runge–Kutta-type stage evaluations at fractions 0, 2/9, 1/3, 1/2 and 4/5 of
                // the step, each scaled by h.
                rkf1 = fxy(x, y) * h;
                x = xpr + h / 4.5;
                y = ypr + rkf1 / 4.5;
                rkf2 = fxy(x, y) * h;
                x = xpr + h / 3;
                y = ypr + (rkf1 + rkf2 * 3) / 12;
                rkf3 = fxy(x, y) * h;
                x = xpr + h * 0.5;
                y = ypr + (rkf1 + rkf3 * 3) / 8;
                rkf4 = fxy(x, y) * h;
                x = xpr + h * 0.8;
                y = ypr + (rkf1 * 53 - rkf2 * 135 + rkf3 * 126 + rkf4 * 56) / 125;
                rkf5 = fxy.Invoke(x, y) * h;
                // Setting x to exactly b when stop is 1 lets the b == x tests below end the loop
                // without rounding drift.
                x = (stop == 1) ? b : xpr + h;
                y = ypr + (rkf1 * 133.0 - rkf2 * 378 + rkf3 * 276 + rkf4 * 112 + rkf5 * 25) / 168;
                utr = fxy(x, y) * h;
                // wtr is the error estimate for this step and skz the allowed error. pru lies
                // between 0.45 and 1.45: wtr = skz gives 0.95 and wtr = 0 gives 1.45.
                wtr = Math.Abs(rkf1 * 21 - rkf3 * 162 + rkf4 * 224 - rkf5 * 125 + utr * 42) / 14;
                skz = Math.Abs(rkf1) * h1 + r * h2;
                errorTooLarge = (wtr > skz) ? 1 : 0;
                pru = skz / (skz + wtr) + 0.45;
                // When the error is too large, pru is below 0.95, so the retry uses a shorter
                // step.
                if (errorTooLarge == 1)
                {
                    // At the minimum step a rejected step is still passed: d[1] counts it, y stays
                    // at ypr and x moves on, so the loop cannot stall.
                    if (r <= cpr)
                    {
                        d[1]++;
                        y = ypr;
                        dpr = 1;
                        if (b == x)
                            break;
                        else
                        {
                            xpr = x;
                            ypr = y;
                        }
                    }
                    else
                        h *= pru;
                }
                else
                {
                    // After a reset (dpr = 1) the next step is scaled by pru alone. Later steps
                    // also use the ratio to the previous step and the change in pru, which smooths
                    // step growth.
                    if (dpr == 1)
                    {
                        dpr = 0;
                        reda = h;
                        h = pru * h;
                    }
                    else
                    {
                        factor = pru * h / reda + pru - prevPru;
                        reda = h;
                        h *= factor;
                    }
                    prevPru = pru;
                    // The accepted y is rebuilt from the stages plus one more evaluation at the
                    // new x, weighted by reda. reda is the step actually taken, because h has
                    // already been rescaled.
                    y = ypr + (-rkf1 * 63 + rkf2 * 189 - rkf3 * 36 - rkf4 * 112 + rkf5 * 50) / 28;
                    utr = fxy.Invoke(x, y) * reda;
                    y = ypr + (rkf1 * 35 + rkf3 * 162 + rkf5 * 125 + utr * 14) / 336;
                    if (b == x)
                        break;
                    else
                    {
                        xpr = x;
                        ypr = y;
                    }
                }
            }

            if (stop != 1) d[2] = h;
            // Stores the end point so the next call with fi = 0 resumes here.
            d[3] = x;
            d[4] = y;
        }
    }
}
