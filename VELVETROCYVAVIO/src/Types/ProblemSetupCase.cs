/*
 * Describes one selectable problem setup: display names for geometry, flaw, SIF and reference
 * stress, alongside the matching G, F, S and R choices and the mismatch settings. The matching
 * methods compare G and F. ApplicableMismatchSolution decides whether a mismatch location and
 * solution fit this case. The visibility methods derive whether the mismatch options apply from
 * LimitLoadCase and MismatchSolution.
 */
using System.Diagnostics;


namespace VELVETRO.CYVAVIO.Types
{
    [DebuggerDisplay("{Geometry};{Flaw};{SIF};{RefStress};LL={LimitLoadCase};Location={MismatchFlawLocation};Solution={MismatchSolution}")]
    public class ProblemSetupCase
    {
        public string Geometry { get; set; }
        public string Flaw { get; set; }
        public string SIF { get; set; }
        public string RefStress { get; set; }
        public GeometryType G { get; set; }
        public FADType FAD { get; set; }
        public SIFSolution S { get; set; }
        public RefStressSolution R { get; set; }
        public bool LimitLoadCase { get; set; }
        public MismatchFlawLocation MismatchFlawLocation { get; set; }
        public MismatchSolution MismatchSolution { get; set; }
        public CalculationLevel CalculationLevel { get; set; }
        public bool Mismatch { get; set; }
        public bool Probabilistic { get; set; }
        FlawType _F;
        public FlawType F
        {
            get
            {
                return _F;
            }
            set
            {
                if (_F == value)
                {
                    return;
                }
                _F = value;
            }
        }

        public ProblemSetupCase(){}

        /// <summary>
        /// Leaves LimitLoadCase false and the mismatch fields at their defaults.
        /// </summary>
        public ProblemSetupCase(string geometry, string flaw, string sIF, string refStress, GeometryType g, FlawType f, SIFSolution s, RefStressSolution r)
        {
            Geometry = geometry;
            Flaw = flaw;
            SIF = sIF;
            RefStress = refStress;
            R = r;
            S = s;
            F = f;
            G = g;
            LimitLoadCase = false;
        }

        /// <summary>
        /// Supplying mismatch values also marks the case as a limit-load case.
        /// </summary>
        public ProblemSetupCase(string geometry, string flaw, string sIF, string refStress, GeometryType g, FlawType f,SIFSolution s, RefStressSolution r,
            MismatchFlawLocation mf, MismatchSolution ms)
        {
            Geometry = geometry;
            Flaw = flaw;
            SIF = sIF;
            RefStress = refStress;
            R = r;
            S = s;
            F = f;
            G = g;
            LimitLoadCase = true;
            MismatchFlawLocation = mf;
            MismatchSolution = ms;
        }

        public bool MatchesGeometry(GeometryType geometry)
        {
            return geometry == this.G;
        }

        public bool MatchesGeometry(ProblemSetupCase ps)
        {
            // Compares only G; ps must not be null.
            return MatchesGeometry(ps.G);
        }

        public bool MatchesGeometryAndFlaw(GeometryType geometry, FlawType flaw)
        {
            return geometry == this.G && flaw == this.F;
        }

        public bool MatchesGeometryAndFlaw(ProblemSetupCase ps)
        {
            return MatchesGeometryAndFlaw(ps.G, ps.F);
        }

        public bool ApplicableMismatchSolution(MismatchFlawLocation flawLocation, MismatchSolution solution)
        {
            // The location must match exactly, but a stored MismatchSolution of NotUsed accepts
            // any requested solution. For example, a stored NotUsed matches every solution at the
            // same location, while a different location always fails.
            if ((this.MismatchFlawLocation == flawLocation) &&
                ((this.MismatchSolution == solution) || (this.MismatchSolution == MismatchSolution.NotUsed)))
            {
                return true;
            }
            return false;
        }

        public ProblemSetupCase Clone()
        {
            // Shallow copy via MemberwiseClone; the strings are immutable, so the copy's Geometry,
            // Flaw, SIF and RefStress can be reassigned without touching the original.
            return (ProblemSetupCase) this.MemberwiseClone();
        }

        public static ProblemSetupCase FromFlawMixin(FlawMixin f)
        {
            // Copies only section, flaw, SIF and reference stress. The name strings stay null,
            // LimitLoadCase stays false, and the mixin's UseMismatch and mismatch fields are not
            // carried over.
            return new ProblemSetupCase() {G = f.Section, F = f.Flaw, S = f.SIF, R = f.RefStress};
        }

        public bool MismatchLocationVisible()
        {
            return LimitLoadCase;
        }

        /// <summary>
        /// True only for a limit-load case whose MismatchSolution is something other than NotUsed.
        /// </summary>
        public bool MismatchSolutionVisible()
        {
            if (LimitLoadCase == false)
            {
                return false;
            }
            if (MismatchSolution == MismatchSolution.NotUsed)
            {
                return false;
            }
            return true;
        }
    }
}
