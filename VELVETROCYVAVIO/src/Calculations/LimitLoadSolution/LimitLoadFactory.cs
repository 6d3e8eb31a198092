using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.Cylinder;
using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.ViewModel.TensileProperties;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution
{
    public static class LimitLoadFactory
    {
        /// <summary>
        /// Picks the limit-load solution for the case: a user-defined reference stress first, then
        /// the sphere, fully circumferential and girth-weld (mismatch) cylinder solutions, and
        /// otherwise the flat-plate solution of the flaw's type. With mismatch on, the weld
        /// centreline or interface solution of the section is attached.
        /// </summary>
        public static BaseLimitLoadSolution LimitLoadSolution(AssessmentCase acase, IPrimaryStress ps)
        {
            IVMFlaw vm = GeometryFactory.ViewModelFactory(acase);
            var baseMaterial = acase.BaseMaterial;
            var weldMaterial = acase.WeldMaterial;
            GeometryType section = acase.Geometry.Section;
            FlawType flaw = acase.Geometry.Flaw;
            // Both circumferential sections count as cylinders, both when choosing the solution
            // and when choosing the mismatch class.
            bool cylinder = section == GeometryType.PipesCylindersCircumferential || section == GeometryType.CurvedShellCircumferential;
            BaseLimitLoadSolution ll;

            // The order of these tests sets precedence. A user-defined reference stress wins over
            // any geometry, and a long surface flaw in a cylinder takes the fully circumferential
            // solution even with mismatch on. The girth-weld solution is the only one not given ps
            // in its constructor.
            if (acase.Geometry.RefStress == RefStressSolution.UserDefined)
                ll = new LLUserDefined(vm, baseMaterial, weldMaterial, ps) { UserDefinedRefStress = acase.UserDefinedReferenceStress };
            else if (section == GeometryType.Sphere && flaw == FlawType.ThroughThickness)
                ll = new LLThroughThicknessEquatorialCrackInSphere(vm, baseMaterial, weldMaterial, ps);
            else if (cylinder && (flaw == FlawType.InternalLongSurface || flaw == FlawType.ExternalLongSurface))
                ll = new LLFullyCircumferentialThinWalledCylinder(vm, baseMaterial, weldMaterial, ps);
            else if (cylinder && acase.Geometry.UseMismatch)
                ll = new LLGirthWeld(vm, baseMaterial, weldMaterial);
            else
            {
                switch (flaw)
                {
                    case FlawType.ThroughThickness:
                        ll = new LLThroughThickness(vm, baseMaterial, weldMaterial, ps);
                        break;
                    // Long surface flaws in sections that are not cylinders come here.
                    case FlawType.LongSurface:
                    case FlawType.InternalLongSurface:
                    case FlawType.ExternalLongSurface:
                        ll = new LLLongSurface(vm, baseMaterial, weldMaterial, ps);
                        break;
                    case FlawType.Embedded:
                    case FlawType.LongEmbedded:
                        ll = new LLEmbedded(vm, baseMaterial, weldMaterial, ps);
                        break;
                    case FlawType.Edge:
                        ll = new LLEdge(vm, baseMaterial, weldMaterial, ps);
                        break;
                    case FlawType.Corner:
                    case FlawType.SymmetricCorner:
                        ll = new LLCorner(vm, baseMaterial, weldMaterial, ps);
                        break;
                    // Any flaw type not listed takes the surface solution.
                    default:
                        ll = new LLSurface(vm, baseMaterial, weldMaterial, ps);
                        break;
                }
            }

            // Set on every chosen solution, including those that already took ps in the
            // constructor.
            ll.PrimaryStresses = ps;
            ll.TensileViewModel = new VMTensileProperties(baseMaterial, weldMaterial, acase.FADSettingsBase, acase.FADSettingsWeld) { TypeOfFad = acase.FADType };

            // Without a weld material no mismatch object is attached, even when mismatch is on.
            if (acase.Geometry.UseMismatch && weldMaterial != null)
            {
                bool centreline = acase.Geometry.MismatchFlawLocation == MismatchFlawLocation.WeldCentreLine;
                // Mismatch results are written to the Result passed in here, which is taken from
                // the chosen solution.
                if (cylinder)
                    ll.Mismatch = centreline ? (IMismatch)new MismatchWeldCentrelineCylinder(ll.Results) : new MismatchInterfaceBetweenWeldAndParentCylinder(ll.Results);
                else
                    ll.Mismatch = centreline ? (IMismatch)new MismatchWeldCentreline(ll.Results) : new MismatchInterfaceBetweenWeldAndParent(ll.Results);
            }
            return ll;
        }
    }
}
