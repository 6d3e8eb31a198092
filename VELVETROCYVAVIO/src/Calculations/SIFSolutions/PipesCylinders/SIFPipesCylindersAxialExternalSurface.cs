/*
 * Supplies the membrane and bending factors for an axial surface crack on the outside of a
 * closed-ended pipe or cylinder, and takes the rest of its behaviour from
 * SIFPipesCylindersAxialInternalSurface. Mm interpolates the M7 table by B/ri, a/c and a/B. It
 * stores Deepest and Surface factors in Results and returns the one for the flaw location. Mb
 * reads the matching stored value, so it depends on Mm having run first.
 */
using System.Collections.Generic;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    /// <summary>
    ///     Axial external surface crack in a pipe or cylinder (closed ends)
    /// </summary>
    public class SIFPipesCylindersAxialExternalSurface : SIFPipesCylindersAxialInternalSurface
    {
        private readonly SIFTableBS7910_M7 _table = new SIFTableBS7910_M7();
        private ILog _log = LogManager.GetLogger("SIFPipesCylindersAxialInternalSurface");

        public SIFPipesCylindersAxialExternalSurface(IVMFlaw vflaw) : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFPipesCylindersAxialExternalSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFPipesCylindersAxialExternalSurface()
        {
            // Two fatigue locations, one for each crack-front point whose factors Mm stores.
            SIFLocationStringsForFatigue = new[] {"YσP(Deepest)", "YσP(Surface)"};
        }

        protected override double Mm()
        {
            var indices = new Dictionary<string, double>();

            var a = (decimal) ViewModel.a;
            var c = (decimal) ViewModel.Flaw.c;
            var B = (decimal) ViewModel.Flaw.B;
            var ri = (decimal) ViewModel.Flaw.R - B/2;

            indices.Add("B/Ri", (double) (B/ri));
            indices.Add("a/c", (double) (a/c));
            indices.Add("a/B", (double) (a/B));

            var vResults = (Dictionary<string, double>) _table.InterpolateData(indices);
            Results.AddResult("Mm(Deepest)", vResults["Mm(Deepest)"]);
            Results.AddResult("Mb(Deepest)", vResults["Mb(Deepest)"]);
            Results.AddResult("Mm(Surface)", vResults["Mm(Surface)"]);
            Results.AddResult("Mb(Surface)", vResults["Mb(Surface)"]);

            var ddMm = Results.dResults["Mm(Deepest)"];
            var swMm = Results.dResults["Mm(Surface)"];

            // Only a surface location selects the Surface values. Every other location, including
            // deepest, uses Deepest. Mb applies the same rule, so the Mm and Mb pair always comes
            // from one point.
            if (Flaw.FlawLocation == FlawLocation.surface)
            {
                Results.AddResult("K Location", "Surface");
                return swMm;
            }
            Results.AddResult("K Location", "Deepest");
            return ddMm;
        }

        protected override double Mb()
        {
            if (Flaw.FlawLocation == FlawLocation.surface)
                return Results.dResults["Mb(Surface)"];
            return Results.dResults["Mb(Deepest)"];
        }
    }
}
