/*
 * Checks the Design and Geometry view models, built with a null argument and no window, along with
 * the property-name helper, RemoveTrailingZeroes and ExceptionHelper.ExceptionTrack. One test
 * records every PropertyChanged name raised during Solve. The last test deletes the log beside the
 * program, throws and catches a real exception, then checks both the message box text that Answer
 * returns and the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FRPDesign_Demo.Helper;
using FRPDesign_Demo.UI.FRP.ViewModels;
using FRPDesign_Demo.UI.Helper;
using FRPDesign_Demo.UI.Source;
using Xunit;
using static FRPDesign_Demo.Tests.MessageBoxes;

namespace FRPDesign_Demo.Tests
{
    public class DesignTests
    {
        [Fact]
        public void Geometry_OffersTheDeflectionLimitsWith480Chosen()
        {
            var geometry = new GeometryViewModel(null);

            Assert.Equal(new[] { 180, 240, 360, 480 }, geometry.cmbMaxBeamDeflection);
            Assert.Equal(480, geometry.SelectedcmbMaxBeamDeflection);
        }

        [Fact]
        public void Design_ShowsEachBarSizeAsADiameterInEighths()
        {
            var design = new DesignViewModel(null);

            Assert.Equal("Glass Carbon Aramid Basalt", string.Join(" ", design.cmbFiberMaterial));
            Assert.Equal(new[] { "1.0", "1.5" }, design.cmbBarLocationModFactor);
            // Before any selection the main bar shows 0.875 and the stirrup 0; a size n then shows
            // n/8, so 3 gives 0.375 and 4 gives 0.5.
            Assert.Equal(new[] { 0.875, 0.0 }, new[] { design.txtMainBarDiameter, design.txtStirrupBarDiameter });
            design.SelectedcmbMainBarDiameter = 3;
            design.SelectedcmbStirrupBarDiameter = 4;
            Assert.Equal(new[] { 0.375, 0.5 }, new[] { design.txtMainBarDiameter, design.txtStirrupBarDiameter });
        }

        [Fact]
        public void Solve_RaisesTheNameThatTheMainViewListensFor()
        {
            var design = new DesignViewModel(null);
            var raised = new List<string>();
            design.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            design.Solve();

            // Exactly one notification is expected, so Solve must raise nothing else, and its name
            // is taken from the helper, not from a literal.
            Assert.Equal(new[] { PropertyChangeHelper.GetPropertyName<DesignViewModel>(x => x.SolveCheck) }, raised);
        }

        [Fact]
        public void PropertyChangeHelper_NamesValueTypeAndReferenceTypeProperties()
        {
            Assert.Equal("SolveCheck", PropertyChangeHelper.GetPropertyName<DesignViewModel>(x => x.SolveCheck));
            Assert.Equal("StirrupSizeCombo", PropertyChangeHelper.GetPropertyName<DesignViewModel>(x => x.StirrupSizeCombo));
        }

        /// <summary>
        /// Only zeroes after the last dot go, then a bare dot: 2.00 becomes 2 and 5. becomes 5, 120
        /// keeps its zero as it has no dot, and 1.50=2 stays because its text after the last dot
        /// ends in 2.
        /// </summary>
        [Theory]
        [InlineData("2.00", "2")]
        [InlineData("10.0", "10")]
        [InlineData("0.500", "0.5")]
        [InlineData("5.", "5")]
        [InlineData("120", "120")]
        [InlineData("1.50=2", "1.50=2")]
        public void RemoveTrailingZeroes_DropsZeroesAfterTheLastDotOnly(string text, string expected)
        {
            new FRPDesignApp().RemoveTrailingZeroes(ref text);

            Assert.Equal(expected, text);
        }

        [Fact]
        public void ExceptionTrack_ShowsTheFrameWithLineDataAndLogsTheException()
        {
            var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FRPDesign.log");
            File.Delete(log);
            Exception thrown = null;
            // Throwing and catching gives the exception a stack trace, which an exception that is
            // only constructed lacks.
            try
            {
                throw new InvalidOperationException("tracked failure");
            }
            catch (Exception ex)
            {
                thrown = ex;
            }

            var texts = Answer("OK", () => ExceptionHelper.ExceptionTrack(thrown));

            Assert.Single(texts);
            Assert.Contains("Method: ExceptionTrack_ShowsTheFrameWithLineDataAndLogsTheException", texts[0]);
            Assert.DoesNotContain("(Line: 0,", texts[0]);
            Assert.Contains("tracked failure", File.ReadAllText(log));
        }
    }
}
