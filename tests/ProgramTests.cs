using Xunit;

namespace LogisticGrowthEquation.Tests
{
   public class ProgramTests
   {
      [Fact]
      public void MainShowsTheLogisticCurveForTheGivenArguments()
      {
         // r K N0 T given; n keeps its default of 100, so samples lie at t = 0.6, 1.2, ... 60.
         double r = 0.2, K = 500, N0 = 5;
         using (DrawGraphForm form = Program.CreateForm(new[] { "0.2", "500", "5", "60" }))
         {
            double yMin = FirstOrderTests.Logistic(r, K, N0, 0.6), yMax = FirstOrderTests.Logistic(r, K, N0, 60);
            Assert.True(DrawGraphFormTests.IsRedAt(form, 30, FirstOrderTests.Logistic(r, K, N0, 30), 0.6, 60, yMin, yMax));
         }
      }
   }
}
