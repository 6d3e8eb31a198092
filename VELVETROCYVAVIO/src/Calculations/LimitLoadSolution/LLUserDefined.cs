/*
 * Produces the limit-load reference stress from user-defined input, either as a fixed value taken
 * from UserDefinedRefStress or by interpolating a table built from ToolkitData. In tabular mode
 * the flaw view model's geometry is mapped onto the table's named input parameters, and the
 * table's "RefStress" output is stored as the "Lr σref" result. ToolkitData must be assigned
 * before a tabular calculation, because that setter is the only place the table is built.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.DataModel.Stresses;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution
{
    public class LLUserDefined : BaseLimitLoadSolution
    {
        private UserDefinedSolutionData _toolkitData;
        private UserDefinedTable _table;

        private UserDefinedReferenceStress _UserDefinedRefStress;

        public LLUserDefined(
            IVMFlaw vm,
            MaterialProperties baseMaterial, 
            MaterialProperties weldMaterial,
            IPrimaryStress ps
            ) : base(baseMaterial, weldMaterial)
        {
            ViewModel = vm;
            Flaw = vm.Flaw;
            PrimaryStresses = ps;
        }


        /// <summary>
        /// This constructor leaves ViewModel, Flaw and PrimaryStresses unset, so a tabular
        /// calculation, which reads ViewModel, cannot follow it without those being set.
        /// </summary>
        public LLUserDefined(
            MaterialProperties baseMaterial,
            MaterialProperties weldMaterial
            ) : base(baseMaterial, weldMaterial)
        {
            //do nothing
        }


        public UserDefinedReferenceStress UserDefinedRefStress
        {
            get { return _UserDefinedRefStress; }
            set { _UserDefinedRefStress = value; }
        }

        public Boolean TabularData { get; set; }

        public UserDefinedSolutionData ToolkitData
        {
            get
            {
                return _toolkitData;
            }

            set
            {
                // Assigning the same instance again keeps the existing table instead of rebuilding
                // it.
                if (_toolkitData == value) return;
                _toolkitData = value;

                _table = new UserDefinedTable(_toolkitData);

            }
        }

        public override void Calculate()
        {
            CalculateResults();
        }


        internal override void CalculateResults()
        {

            // The fixed value is read even when TabularData is true, so UserDefinedRefStress must
            // be non-null in both modes.
            Double refStress = UserDefinedRefStress.SigmaRef;


            if (TabularData)
            {
                var p = ParametersForCall();

                // The table is interpolated at the current flaw geometry, and only its "RefStress"
                // entry is used.
                refStress = _table.InterpolateData(p)["RefStress"];
            }

            Results.AddResult("Lr σref", refStress);

        }


        /// <summary>
        /// Input names are matched after lower-casing and trimming, but each value is stored under
        /// the trimmed original spelling so it still matches the table's own names. For example, a
        /// name " A/B " with a = 5 and B = 20 is stored as "A/B" = 0.25. Unrecognised names are
        /// skipped, and two names that trim to the same text make Add throw.
        /// </summary>
        private Dictionary<string, double> ParametersForCall()
        {
            var returnDictionary = new Dictionary<string, double>();

            foreach (var p in _table.InputParameters)
            {
                var keyvalue = p.ToLower().Trim();
                switch (keyvalue)
                {
                    case "a":
                        returnDictionary.Add(p.Trim(), ViewModel.a);
                        break;
                    case "2a":
                        returnDictionary.Add(p.Trim(), 2 * ViewModel.a);
                        break;
                    case "c":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.c);
                        break;
                    case "2c":
                        returnDictionary.Add(p.Trim(), 2 * ViewModel.Flaw.c);
                        break;
                    case "p":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.p);
                        break;
                    case "b":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.B);
                        break;
                    case "w":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.W);
                        break;
                    case "a/c":
                        returnDictionary.Add(p.Trim(), ViewModel.a / ViewModel.Flaw.c);
                        break;
                    case "a/b":
                    // The slash, backslash and "over" spellings all give the same ratio.
                    case @"a\b":
                    case "a over b":
                        returnDictionary.Add(p.Trim(), ViewModel.a / ViewModel.Flaw.B);
                        break;
                    case "c/w":
                    case @"c\w":
                    case "c over w":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.c / ViewModel.Flaw.W);
                        break;
                    case "rm":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.R);
                        break;
                    case "b/w":
                    case @"b\w":
                    case "b over w":
                        returnDictionary.Add(p.Trim(), ViewModel.Flaw.B / ViewModel.Flaw.W);
                        break;
                    default:
                        break;
                }
            }
            return returnDictionary;
        }
    }
}
