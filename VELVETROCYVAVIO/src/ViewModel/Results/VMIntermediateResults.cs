/*
 * Turns the results stored on an AssessmentCase into System.Data DataSets for display, with one
 * DataTable per results page: fracture, fatigue, combined fatigue-and-fracture, probabilistic,
 * backwards fatigue, sensitivity/criticality and back-check results. GetIntermediateDataSet is the
 * main entry point and picks the builders from the Probabilistic flag and CalculationSolver. The
 * fracture and fatigue builders first store the case and flaw view model in the shared
 * AssessmentCase property and _flawViewModel field, and the private header and row helpers read
 * those, so the fields must be set before any helper runs. For each page, a header list is built
 * from fixed columns (GetHeaders) plus intermediate field names taken from the first result. Each
 * result then becomes a row of values in the same column order. BuildDataTable pairs those headers
 * and rows by position, and takes its column types from the longest row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.ViewModel.ProblemSetup;
using VELVETRO.CYVAVIO.ViewModel.SensitivityCriticality;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Results
{
    /// <summary>
    /// View model for the <see cref="VMIntermediateResults"/>; provides all of the business and validation
    /// logic that executes as a result of some user interaction. 
    /// </summary>
    public class VMIntermediateResults : IDataErrorInfo, IViewModel
    {
        #region Private Member Variables

        /// <summary>
        /// View model for the problem setup.
        /// </summary>
        private readonly VMProblemSetup _viewProblemSetup;
        /// <summary>
        /// View model for the flaw geometry.
        /// </summary>
        private IVMFlaw _flawViewModel;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the assessment case being passed to the view model.
        /// </summary>
        /// <value>
        /// The assessment case.
        /// </value>
        public AssessmentCase AssessmentCase { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VMIntermediateResults"/> class.
        /// </summary>
        public VMIntermediateResults()
        {
            _viewProblemSetup = new VMProblemSetup();
        }


        #endregion

        #region IDataErrorInfo Members


        /// <summary>
        /// Returns null because a top level error message is not required.  
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        string IDataErrorInfo.this[string propertyName]
        {
           // Per-property errors come only from the static GetValidationError, so no instance
           // state affects validation.
           get { return GetValidationError(propertyName); }
        }

        /// <summary>
        /// Returns the error message if the Property is invalid; otherwise it returns empty.
        /// </summary>
        /// <param name="propertyName">name of the property.</param>
        /// <returns>Error message accociated with property if invalid; otherwise <see cref="System.String.Empty"/></returns>
        public static string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            return null;
        }

        #endregion

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters
        {
            get { return null; }
        }
        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters
        {
            get { return null; }
        }

        public bool IsValid { get { throw new NotSupportedException(); } }

        public ErrorList CheckParameters()
        {
            // ValidatedProperties is declared as an empty array, so ViewModelHelper.CheckAll is
            // given no property names to check.
            return ViewModelHelper.CheckAll(ValidatedProperties, GetValidationError);
        }


        #region Data Model to DataTable


        /// <summary>
        /// Appends flaw-dimension headings in the fixed order a, c, p, then "p - a", for whichever
        /// dimensions the flaw uses; View2a and View2c switch a heading to the full-length form.
        /// GeometryParameterRow adds values in exactly this order, and BuildDataTable matches cells
        /// to headers by position, so the two methods must change together. Example: a flaw using a
        /// and c, with only View2c set, gives "a", "2c".
        /// </summary>
        private void GeometryHeaders(List<string> headers)
        {
            if (_flawViewModel.UsesA)
            {
                if (_flawViewModel.View2a)
                {
                    headers.Add("2a");
                }
                else
                {
                    headers.Add("a");
                }
            }
            if (_flawViewModel.UsesC)
            {
                if (_flawViewModel.View2c)
                {
                    headers.Add("2c");
                }
                else
                {
                    headers.Add("c");
                }
            }

            if (_flawViewModel.UsesP)
            {
                headers.Add("p");
                // The second p heading pairs with the row value fr.p - fr.a written by
                // GeometryParameterRow.
                headers.Add("p - a");
            }
        }

        /// <summary>
        /// Builds the fixed leading headers of a page, and the argument only separates Fatigue from
        /// everything else. Fatigue gives Blocks, the geometry headings and TerminatingCondition,
        /// which is the layout of NewListFromFatigueResult. Any other type gives the fracture
        /// layout: optional Sensitive/Critical headings, then Lr, Kr, Result, geometry, theta, da,
        /// dmat and dKr, which is the order of the FractureResult branch of
        /// NewListFromFractureResult.
        /// </summary>
        private List<string> GetHeaders(CalculationType _type)
        {
            List<string> _columnHeader = new List<string>();
            
            if (_type == CalculationType.Fatigue)
            {
                _columnHeader.Add("Blocks");
                GeometryHeaders(_columnHeader);
                _columnHeader.Add("TerminatingCondition");
            }
            else
            {
                if (AssessmentCase.CalculationSolver == CalculationType.Fracture)
                {
                    if (AssessmentCase.SensitivitySolverSettings.Parameter != SensitiveCriticalParameter.NotSet)
                    {
                        // Formatting the enum value writes its name into the heading text.
                        _columnHeader.Add(string.Format("Sensitive - {0}", AssessmentCase.SensitivitySolverSettings.Parameter));
                    }
                    if (AssessmentCase.CriticalitySolverSettings.Parameter != SensitiveCriticalParameter.NotSet)
                    {
                        _columnHeader.Add(string.Format("Critical - {0}", AssessmentCase.CriticalitySolverSettings.Parameter));
                    }
                }
                _columnHeader.Add("Lr");
                _columnHeader.Add("Kr");
                _columnHeader.Add("Result");
                GeometryHeaders(_columnHeader);

                if (_flawViewModel.UsesTheta)
                    _columnHeader.Add("theta");

                // The da column exists only when an R-curve is used and its equation type is not
                // SingleValue; the same test guards adding Delta_a to each row.
                if (AssessmentCase.Toughness.UseRCurve && AssessmentCase.Toughness.RCurveEquationType != RCurveType.SingleValue)
                    _columnHeader.Add("da");

                // These raw names are shown under the captions "Kmat" and "Kr distance below FAD"
                // through ParseColumnNameForDisplay, while the DataColumn name keeps the raw text.
                _columnHeader.Add("dmat");
                _columnHeader.Add("dKr");

            }
            return _columnHeader;
        }

        /// <summary>
        /// Row builder for one result of a sensitivity/criticality set: it puts the set's
        /// sensitivity and/or criticality value first, then appends the normal row from the
        /// three-argument overload.
        /// </summary>
        private List<object> NewListFromFractureResult(FractureResult fr, double sensitivity, double criticality, IntermediateResultType rtype, List<string> _columnHeader)
        {
            List<object> row = new List<object>();
            // The fracture row builder never uses the FatigueResult branch. This check lets
            // fatigue result pages share the same layout. As in GetHeaders, only the fracture
            // solver has these columns.
            if (AssessmentCase.CalculationSolver == CalculationType.Fracture && (rtype == IntermediateResultType.FatigueResult || rtype == IntermediateResultType.FractureResult))
            {
                if (this.AssessmentCase.SensitivitySolverSettings.Parameter != SensitiveCriticalParameter.NotSet)
                {
                    row.Add(sensitivity);
                }
                if (this.AssessmentCase.CriticalitySolverSettings.Parameter != SensitiveCriticalParameter.NotSet)
                {
                    row.Add(criticality);
                }
            }
            // The base row follows the prepended values, so these values fill the
            // Sensitive/Critical columns that GetHeaders placed before Lr.
            row.AddRange(NewListFromFractureResult(fr, rtype, _columnHeader));
            return row;
        }

        /// <summary>
        /// Writes geometry values in the same order and under the same conditions as
        /// GeometryHeaders. A value is doubled when the 2a or 2c view is active. Example: a = 3
        /// with View2a gives 6; p = 10 and a = 3 give 10 and 7 in the two p columns.
        /// </summary>
        private void GeometryParameterRow(IResult fr, List<object> row)
        {
            if (_flawViewModel.UsesA)
            {
                if (_flawViewModel.View2a)
                {
                    row.Add(2 * fr.a);
                }
                else
                {
                    row.Add(fr.a);
                }
            }
            if (_flawViewModel.UsesC)
            {
                if (_flawViewModel.View2c)
                {
                    row.Add(2 * fr.c);
                }
                else
                {
                    row.Add(fr.c);
                }
            }
            if (_flawViewModel.UsesP)
            {
                row.Add(fr.p);
                row.Add(fr.p - fr.a);
            }
        }

        /// <summary>
        /// Appends intermediate values in header order. Each header is normalised the same way as
        /// the intermediate field names, matched against them, and its value is read through the
        /// original field name from whichever of the double, string or integer result dictionaries
        /// holds it. Headers that match no field, such as Lr or Blocks, add nothing, because the
        /// callers add those cells themselves.
        /// </summary>
        private static void IntermediateValueRows(IResult fr, List<object> row, IntermediateResultType rtype, List<string> _columnHeader)
        {
            var values = fr.IntermediateValues;
            var ivHeaders = fr.IntermediateValues.GetFieldNames();
            var ivModifedHeaders = new List<string>();
            foreach (var item in ivHeaders)
            {
                // GetIntermediateFieldNames built the headers with ParseColumnForTheta, so the
                // same transform is applied here; otherwise the lookups below would never match.
                ivModifedHeaders.Add(ParseColumnForTheta(item));
            }
            foreach (var gridValue in _columnHeader)
            {
                // This is the same page filter as in GetIntermediateFieldNames: the Reference
                // Stress page keeps only Lr-prefixed fields, and the SIF page drops them.
                if (rtype == IntermediateResultType.FractureRef && !gridValue.StartsWith("Lr"))
                    continue;
                if (rtype == IntermediateResultType.FractureSIF && gridValue.StartsWith("Lr"))
                    continue;

                if (ivModifedHeaders.Contains(gridValue))
                {
                    // IndexOf returns the first match, so when two raw field names normalise to
                    // the same header, the first raw name is the one read.
                    var offsetHeader = ivHeaders[ivModifedHeaders.IndexOf(gridValue)];
                    if (values.dResults.ContainsKey(offsetHeader))
                    {
                        row.Add(values.dResults[offsetHeader]);
                    }
                    else if (values.sResults.ContainsKey(offsetHeader))
                    {
                        row.Add(values.sResults[offsetHeader]);
                    }
                    else if (values.iResults.ContainsKey(offsetHeader))
                    {
                        row.Add(values.iResults[offsetHeader]);
                    }
                    else
                    {
                        // A field name that is listed but found in none of the three dictionaries
                        // ends the table build with this exception.
                        throw new System.NotImplementedException();
                    }
                }
                else if (ivModifedHeaders.Contains("Theta") && gridValue.Contains("(θ)"))
                {
                    // This handles a θ header whose angle differs in the current result. Angles of
                    // 0 and 90 keep their number after ParseColumnForTheta, so the current
                    // result's Theta value is put back in place of "(θ)" and that name is looked
                    // up. Example: header "X(θ)" and Theta 90 give "X(90)". The result must hold a
                    // "Theta" entry in dResults for this to work.
                    var offsetHeader = ivHeaders[ivModifedHeaders.IndexOf(gridValue.Replace("(θ)", string.Format("({0})", values.dResults["Theta"])))];
                    if (values.dResults.ContainsKey(offsetHeader))
                    {
                        row.Add(values.dResults[offsetHeader]);
                    }
                    else if (values.sResults.ContainsKey(offsetHeader))
                    {
                        row.Add(values.sResults[offsetHeader]);
                    }
                    else if (values.iResults.ContainsKey(offsetHeader))
                    {
                        row.Add(values.iResults[offsetHeader]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the cells for one fracture result on a given page. The Results page (and the
        /// FatigueResult value) gets the fixed columns in GetHeaders order. The SIF, Reference
        /// Stress and FatigueSIF pages get only intermediate values, and any other type gives an
        /// empty row.
        /// </summary>
        private List<object> NewListFromFractureResult(FractureResult fr, IntermediateResultType rtype, List<string> _columnHeader)
        {
            List<object> row = new List<object>();
            switch (rtype)
            {
                case IntermediateResultType.FractureResult:
                case IntermediateResultType.FatigueResult:
                    row.Add(fr.Lr);
                    row.Add(fr.Kr);
                    // The result enum is written as its display text through
                    // VMResults.FADResultString, so the Result column holds strings.
                    row.Add(VMResults.FADResultString(fr.Result));
                    GeometryParameterRow(fr, row);
                    
                    if (_flawViewModel.UsesTheta)
                        row.Add(fr.Theta);

                    if (AssessmentCase.Toughness.UseRCurve && AssessmentCase.Toughness.RCurveEquationType != RCurveType.SingleValue)
                        row.Add(fr.Delta_a);

                    row.Add(fr.Toughness);
                    row.Add(fr.dKr);
                    break;

                case IntermediateResultType.FractureSIF:
                case IntermediateResultType.FractureRef:
                case IntermediateResultType.FatigueSIF:
                    IntermediateValueRows(fr, row, rtype, _columnHeader);
                    break;
                default:
                    break;
            }   
            return row;
        }

        /// <summary>
        /// Cell order is Blocks, geometry, TerminatingCondition, then intermediate values. This
        /// matches GetHeaders(CalculationType.Fatigue) followed by the first result's field names.
        /// </summary>
        private List<object> NewListFromFatigueResult(FatigueResult fr, IntermediateResultType rtype, List<string> _columnHeader)
        {
            List<object> row = new List<object>();
            row.Add(fr.BlocksDone);
            GeometryParameterRow(fr, row);
            row.Add(fr.TerminatingCondition);
            IntermediateValueRows(fr, row, rtype, _columnHeader);
            return row;
        }

        /// <summary>
        /// Maps a raw header to its display caption by its position in two parallel lists, so both
        /// lists must keep the same length and order. Example: "dmat" maps to "Kmat", and "theta"
        /// and "Theta" both map to "θ"; names not in the first list are returned as they are.
        /// </summary>
        private static string ParseColumnNameForDisplay(string col)
        {
            List<string> flawcolHeader = new List<string> { "Km", "YσP", "KIa", "KIc", "KIp", "theta", "Theta", "dmat", "da", "Lr ReM", "dKr" };
            List<string> rndColHeader = new List<string> { "km", "YΔσP", "ΔKIa", "ΔKIc", "ΔKIp", "θ", "θ", "Kmat", "Δa", "σy", "Kr distance below FAD" };
            if (!flawcolHeader.Contains(col)) return col;
            // ReSharper disable PossibleNullReferenceException
            return rndColHeader[flawcolHeader.IndexOf(col)];
            // ReSharper restore PossibleNullReferenceException
        }
        /// <summary>
        /// The pattern matches a whole name that contains a parenthesised number, with an optional
        /// point or comma inside it. The leading .* is greedy, so group 1 captures the last such
        /// number in the name.
        /// </summary>
        static Regex RGX_Theta = new Regex(@".*\((\d+[.,]?\d*)\).*");
        private static readonly string[] ValidatedProperties = new string[0];
        /// <summary>
        /// Replaces the angle inside a field name with θ so that fields from different angles share
        /// one header, but leaves angles 0 and 90 as written. Example: "Y(45)" captures "45", which
        /// is not 0 or 90, so the result is "Y(θ)"; "Y(90)" stays "Y(90)".
        /// </summary>
        private static string ParseColumnForTheta(string colName)
        {
            string newname = colName;
            if (RGX_Theta.IsMatch(colName))
            {
                // Because the pattern spans the whole string, replacing with $1 leaves only the
                // captured number, which is then compared as text.
                newname = RGX_Theta.Replace(colName, "$1");
                if (newname.Equals("0") || newname.Equals("90"))
                {
                    newname = colName;
                }
                else
                {
                    newname = colName.Replace(newname, "θ");
                }
            }
            return newname;
        }

        private static DataTable BuildDataTable90(string tableName, List<string> _columnHeader, List<List<object>> _Parentdata)
        {
            if (_columnHeader.Count < 10)
                return BuildDataTable(tableName, _columnHeader, _Parentdata);

            DataTable dt = new DataTable(tableName);
            if (_Parentdata.Count > 0)
            {
                for (int i = 0; i <= _Parentdata.Count; i++)
                {
                    DataColumn dc = new DataColumn(i.ToString());
                    if (i == 0)
                    {
                        dc.Caption = "Variable";
                    }
                    else
                    {
                        dc.Caption = string.Format("Col {0}", i);
                    }
                    //Datatype and nulls
                    dc.DataType = typeof (string);
                    dt.Columns.Add(dc);
                }
            }

            for (int i = 0; i < _columnHeader.Count; i++)
            {
                DataRow row = dt.NewRow();
                List<object> items = new List<object> {_columnHeader[i]};
                for (int j = 0; j < _Parentdata.Count; j++)
                {
                    items.Add(_Parentdata[j][i]);
                }
                row.ItemArray = items.ToArray();
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Builds a table from headers and rows that are matched by position. Each column's type
        /// comes from the cell in the same position of the longest row (the first one if several
        /// rows tie, since the comparison is strict). A null cell, or no rows at all, gives a
        /// string column. The ColumnName keeps the raw header, and the Caption gets the display
        /// text.
        /// </summary>
        private static DataTable BuildDataTable(string tableName, List<string> _columnHeader, List<List<object>> _Parentdata)
        {
            DataTable dt = new DataTable(tableName);
            int valuecount = 0;
            int maxCols = 0;

            if (_Parentdata != null && _Parentdata.Count > 0)
            {
                for (int i = 0; i < _Parentdata.Count; i++)
                {
                    if (maxCols < _Parentdata[i].Count)           
                    {
                        maxCols = _Parentdata[i].Count;
                        valuecount = i;
                    }
                }
            }

            for (int i = 0; i < _columnHeader.Count; i++)
            {
                DataColumn dc = new DataColumn(_columnHeader[i]);
                //Datatype and nulls
                if (_Parentdata != null && _Parentdata.Count > 0 && _Parentdata[valuecount][i] != null)
                {
                    dc.DataType = _Parentdata[valuecount][i].GetType();
                }
                else
                {
                    dc.DataType = typeof(string);
                }
                dc.Caption = ParseColumnNameForDisplay(_columnHeader[i]);
                dt.Columns.Add(dc);
            }

            for (int i = 0; i < _Parentdata.Count; i++)
            {
                DataRow row = dt.NewRow();
                // ItemArray fills the cells in order, so the row lists must follow header order
                // exactly.
                row.ItemArray = _Parentdata[i].ToArray();
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// Returns the intermediate headers for a page. The Results pages return none here because
        /// their fixed headers come from GetHeaders. The other pages return the normalised field
        /// names, filtered like IntermediateValueRows: Lr-prefixed names only for Reference Stress,
        /// none of them for SIF.
        /// </summary>
        private static IEnumerable<string> GetIntermediateFieldNames(Types.Result intermediateValues, IntermediateResultType ir)
        {
            List<string> formattedHeaders = new List<string>();
            switch (ir)
            {
                case IntermediateResultType.FractureResult:
                case IntermediateResultType.FatigueResult:
                    //Already got it
                    break;
                default:
                    foreach (var colName in intermediateValues.GetFieldNames())
                    {
                        if (ir == IntermediateResultType.FractureRef && !colName.StartsWith("Lr"))
                            continue;
                        if (ir == IntermediateResultType.FractureSIF && colName.StartsWith("Lr"))
                            continue;
                        formattedHeaders.Add(ParseColumnForTheta(colName));
                    }
                    break;
            }
            return formattedHeaders;
        }

        /// <summary>
        /// Builds the Results, SIF and Reference Stress pages for a fracture run. With no global
        /// results, rows come from the plain fracture results, or from the first fatigue result's
        /// fracture results when the solver value equals the combined flags. With global results,
        /// every result of every set becomes a row carrying its set's sensitivity and criticality
        /// values. In both cases, intermediate headers come only from a single result.
        /// </summary>
        public DataSet GetFractureDataSet(AssessmentCase assessmentCase, IVMFlaw flawViewModel)
        {
            AssessmentCase = assessmentCase;
            this._flawViewModel = flawViewModel;
            DataSet retValue = new DataSet();

            var resultTypes = new Dictionary<string, IntermediateResultType> { { "Results", IntermediateResultType.FractureResult }, { "SIF", IntermediateResultType.FractureSIF }, { "Reference Stress", IntermediateResultType.FractureRef } };

            foreach (var pageInfo in resultTypes)
            {
                var tableName = pageInfo.Key;
                var resultsType = pageInfo.Value;

                var _columnHeader = new List<string>();
                var _data = new List<List<object>>();

                // Only the Results page gets the fixed leading columns; the SIF and Reference
                // Stress pages hold intermediate values only.
                if (resultsType == IntermediateResultType.FractureResult)
                {
                    _columnHeader.AddRange(GetHeaders(CalculationType.Fracture));
                }

                if (AssessmentCase.GlobalResults.Count <= 0)
                {
                    // With no fracture results at all, the method returns the pages built so far.
                    if (AssessmentCase.FractureResults == null || AssessmentCase.FractureResults.Count == 0) return retValue;

                    // The guard above checks AssessmentCase.FractureResults, but this branch reads
                    // FatigueResults[0].FractureResults, so the combined case needs at least one
                    // fatigue result that holds fracture results.
                    if (AssessmentCase.CalculationSolver == (CalculationType.Fatigue | CalculationType.Fracture))
                    {
                        _columnHeader.AddRange(GetIntermediateFieldNames(AssessmentCase.FatigueResults[0].FractureResults[0].IntermediateValues, resultsType));

                        for (var i = 0; i < AssessmentCase.FatigueResults[0].FractureResults.Count; i++)
                        {
                            _data.Add(NewListFromFractureResult(AssessmentCase.FatigueResults[0].FractureResults[i], resultsType, _columnHeader));
                        }
                    }
                    else
                    {
                        _columnHeader.AddRange(GetIntermediateFieldNames(AssessmentCase.FractureResults[0].IntermediateValues, resultsType));
                        for (var i = 0; i < AssessmentCase.FractureResults.Count; i++)
                        {
                            _data.Add(NewListFromFractureResult(AssessmentCase.FractureResults[i], resultsType, _columnHeader));
                        }
                    }
                }
                else
                {
                    // A parametric-angle sweep is the case where the sets' intermediate field
                    // lists can differ. The header source here is the global result stored under
                    // key 2.
                    if (AssessmentCase.SensitivitySolverSettings.Parameter == SensitiveCriticalParameter.ParametricAngle || AssessmentCase.CriticalitySolverSettings.Parameter == SensitiveCriticalParameter.ParametricAngle)
                    {
                        //if there is a mismatch in field names use the intermediate value container with the most results
                        if (AssessmentCase.FractureResults[0].IntermediateValues.dResults.Count != AssessmentCase.GlobalResults[2].FractureResults[0].IntermediateValues.dResults.Count)
                        {
                            _columnHeader.AddRange(GetIntermediateFieldNames(AssessmentCase.GlobalResults[2].FractureResults[0].IntermediateValues, resultsType));
                        }
                    }
                    else
                    {
                        if (AssessmentCase.FractureResults.Count>0)
                            _columnHeader.AddRange(GetIntermediateFieldNames(AssessmentCase.FractureResults[0].IntermediateValues, resultsType));
                    }
                    foreach (var fractureResultSet in AssessmentCase.GlobalResults)
                    {
                        // Sets without fracture results are skipped, so they add no rows.
                        if (fractureResultSet.Value.FractureResults == null) continue;
                        for (var i = 0; i < fractureResultSet.Value.FractureResults.Count; i++)
                        {
                            // All rows from one set share that set's SensitiveValue and
                            // CriticalValue, so the sweep value appears beside each result it
                            // produced.
                            _data.Add(NewListFromFractureResult(fractureResultSet.Value.FractureResults[i], fractureResultSet.Value.SensitiveValue, fractureResultSet.Value.CriticalValue, resultsType, _columnHeader));
                        }
                    }
                }

                retValue.Tables.Add(BuildDataTable(tableName, _columnHeader, _data));
            }


            return retValue;
        }

        /// <summary>
        /// Builds the combined fatigue-and-fracture output. The fatigue tables come first, through
        /// GetFatigueDataSets. Then Results, SIF and Reference Stress pages follow, built from the
        /// fracture results of the reported fatigue result: one set of three pages per fatigue set
        /// when there are several, otherwise three pages with the plain names.
        /// </summary>
        private DataSet GetFractureDataSetsForFractureAndFatigueCase(AssessmentCase assessmentCase, IVMFlaw flawViewModel)
        {
            this.AssessmentCase = assessmentCase;
            this._flawViewModel = flawViewModel;

            DataSet retValue = new DataSet();

            GetFatigueDataSets(retValue, assessmentCase, this._flawViewModel);

            var resultTypes = new Dictionary<string, IntermediateResultType>
            {
                { "Fracture Results", IntermediateResultType.FractureResult},
                { "SIF", IntermediateResultType.FractureSIF },
                { "Reference Stress", IntermediateResultType.FractureRef }
            };

            if (AssessmentCase.MultipleFatigueResults.Count > 1)
            {
                resultTypes.Clear();
                // For each fatigue set, three table names tagged with the set key are added, and
                // ix = fi * 3 picks those three names. Example: fi = 1 gives ix 3, 4 and 5.
                // ElementAt therefore expects the keys to enumerate in the order they were added.
                for (int fi = 0; fi < AssessmentCase.MultipleFatigueResults.Count; fi++)
                {
                    resultTypes.Add(string.Format("Fracture Results ({0})", AssessmentCase.MultipleFatigueResults.Keys.ElementAt(fi)), IntermediateResultType.FractureResult);
                    resultTypes.Add(string.Format("SIF ({0})", AssessmentCase.MultipleFatigueResults.Keys.ElementAt(fi)), IntermediateResultType.FractureSIF);
                    resultTypes.Add(string.Format("Reference Stress ({0})", AssessmentCase.MultipleFatigueResults.Keys.ElementAt(fi)), IntermediateResultType.FractureRef);
                    var fl = AssessmentCase.MultipleFatigueResults.Keys.ElementAt(fi);
                    // For each set, only the fatigue result at that set's ReportedFatigueIndices
                    // entry supplies fracture rows.
                    var fr = AssessmentCase.MultipleFatigueResults[fl][AssessmentCase.ReportedFatigueIndices[fl]].FractureResults;
                    var ix = fi * 3;
                    retValue.Tables.Add(GetDataTable(resultTypes.Keys.ElementAt(ix), IntermediateResultType.FractureResult, fr));
                    retValue.Tables.Add(GetDataTable(resultTypes.Keys.ElementAt(ix + 1), IntermediateResultType.FractureSIF, fr));
                    retValue.Tables.Add(GetDataTable(resultTypes.Keys.ElementAt(ix + 2), IntermediateResultType.FractureRef, fr));
                }
            }
            else
            {
                // With no reported fatigue result, fr is null, and GetDataTable returns an empty
                // table under each of the three names.
                var fr = AssessmentCase.ReportedFatigueResult?.FractureResults;
                retValue.Tables.Add(GetDataTable(resultTypes.Keys.ElementAt(0), IntermediateResultType.FractureResult, fr));
                retValue.Tables.Add(GetDataTable(resultTypes.Keys.ElementAt(1), IntermediateResultType.FractureSIF, fr));
                retValue.Tables.Add(GetDataTable(resultTypes.Keys.ElementAt(2), IntermediateResultType.FractureRef, fr));
            }
            return retValue;
        }

        /// <summary>
        /// Builds one fracture page from a results dictionary. The dictionary is read by key from 0
        /// to Count - 1, and the headers come from key 0, so its keys must run from 0 without gaps.
        /// A null or empty dictionary returns a table that has only a name.
        /// </summary>
        private DataTable GetDataTable(string table, IntermediateResultType ir, SerializableDictionary<int, FractureResult> fr)
        {
            List<string> _columnHeader = new List<string>();
            List<List<object>> _data = new List<List<object>>();
            
            if (ir == IntermediateResultType.FractureResult)
            {
                _columnHeader.AddRange(GetHeaders(CalculationType.Fracture));
            }
            // An empty or null result list gives an empty table of that name.
            if (fr == null || fr.Count == 0) return new DataTable(table);

            _columnHeader.AddRange(GetIntermediateFieldNames(fr[0].IntermediateValues, ir));
            for (int i = 0; i < fr.Count; i++)
            {
                _data.Add(NewListFromFractureResult(fr[i], ir, _columnHeader));
            }

            return BuildDataTable(table, _columnHeader, _data);
        }

        /// <summary>
        /// Builds a single "Fatigue Results" table. When there are no multiple fatigue sets, it
        /// uses FatigueResults, and adds rows only when there are no global results; otherwise the
        /// table has headers but no rows. When multiple sets exist, set picks one of them by its
        /// zero-based position in key order.
        /// </summary>
        public DataSet GetFatigueDataSet(AssessmentCase assessmentCase, IVMFlaw flawViewModel, int set)
        {
            AssessmentCase = assessmentCase;
            this._flawViewModel = flawViewModel;

            DataSet retValue = new DataSet();

            var resultTypes = new Dictionary<string, IntermediateResultType> { { "Fatigue Results", IntermediateResultType.FatigueResult } };

            foreach (var pageInfo in resultTypes)
            {
                var tableName = pageInfo.Key;
                var resultsType = pageInfo.Value;

                var _columnHeader = new List<string>();
                var _data = new List<List<object>>();

                if (resultsType == IntermediateResultType.FatigueResult)
                {
                    _columnHeader.AddRange(GetHeaders(CalculationType.Fatigue));
                }
                
                
                if (AssessmentCase.MultipleFatigueResults.Count == 0)
                {
                    if (AssessmentCase.FatigueResults.Count > 0)
                    {
                        _columnHeader.AddRange(AssessmentCase.FatigueResults[0].IntermediateValues.GetFieldNames().Select(ParseColumnForTheta));
                        if (AssessmentCase.GlobalResults.Count <= 0)
                        {
                            for (int i = 0; i < AssessmentCase.FatigueResults.Count; i++)
                            {
                                _data.Add(NewListFromFatigueResult(AssessmentCase.FatigueResults[i], resultsType, _columnHeader));
                            }
                        }
                        
                    }
                }
                else
                {
                    var fl = AssessmentCase.MultipleFatigueResults.Keys.ElementAt(set);
                    // Intermediate headers come from the first result of the chosen set, so later
                    // results are read only for those field names.
                    _columnHeader.AddRange(AssessmentCase.MultipleFatigueResults[fl][0].IntermediateValues.GetFieldNames().Select(ParseColumnForTheta));
                    for (int i = 0; i < AssessmentCase.MultipleFatigueResults[fl].Count; i++)
                    {
                        _data.Add(NewListFromFatigueResult(AssessmentCase.MultipleFatigueResults[fl][i], resultsType, _columnHeader));
                    }
                }
                retValue.Tables.Add(BuildDataTable(tableName, _columnHeader, _data));
            }
            return retValue;
        }

        /// <summary>
        /// Adds fatigue tables to the DataSet the caller passes in, not to a new one. With no
        /// multiple sets, it adds one table from FatigueResults. With one or more sets, it adds one
        /// table per set; the names carry the set key only when there are two or more sets. The
        /// column headers come from the first set's first result and are reused for every set's
        /// table.
        /// </summary>
        public void GetFatigueDataSets(DataSet ds, AssessmentCase assessmentCase, IVMFlaw flawViewModel)
        {
            AssessmentCase = assessmentCase;
            this._flawViewModel = flawViewModel;
            var resultTypes = new Dictionary<string, IntermediateResultType> { { "Fatigue Results", IntermediateResultType.FatigueResult } };
            
            if (AssessmentCase.MultipleFatigueResults.Count > 1)
            {
                resultTypes.Clear();
                for (int fi = 0; fi < AssessmentCase.MultipleFatigueResults.Count; fi++)
                {
                    resultTypes.Add(string.Format("Fatigue Results ({0})", AssessmentCase.MultipleFatigueResults.Keys.ElementAt(fi)), IntermediateResultType.FatigueResult);
                }
            }
            // This name and type are the first entry in resultTypes. The name is used only when
            // there are no multiple sets, because the per-set loop takes its names by position.
            var tableName = resultTypes.ElementAt(0).Key;
            var resultsType = resultTypes.ElementAt(0).Value;

            var _columnHeader = new List<string>();
            var _data = new List<List<object>>();

            if (resultsType == IntermediateResultType.FatigueResult)
            {
                _columnHeader.AddRange(GetHeaders(CalculationType.Fatigue));
            }

            if (AssessmentCase.MultipleFatigueResults.Count == 0)
            {
                if (AssessmentCase.FatigueResults.Count > 0)
                {
                    _columnHeader.AddRange(AssessmentCase.FatigueResults[0].IntermediateValues.GetFieldNames().Select(ParseColumnForTheta));
                    if (assessmentCase.GlobalResults.Count <= 0)
                    {
                        for (int i = 0; i < AssessmentCase.FatigueResults.Count; i++)
                        {
                            _data.Add(NewListFromFatigueResult(AssessmentCase.FatigueResults[i], resultsType, _columnHeader));
                        }
                    }
                }
                ds.Tables.Add(BuildDataTable(tableName, _columnHeader, _data));
            }
            else
            {
                for (int mf = 0; mf < AssessmentCase.MultipleFatigueResults.Count; mf++)
                {
                    var fl = AssessmentCase.MultipleFatigueResults.Keys.ElementAt(mf);
                    if (mf == 0)
                        _columnHeader.AddRange(AssessmentCase.MultipleFatigueResults[fl][0].IntermediateValues.GetFieldNames().Select(ParseColumnForTheta));

                    // Clearing the shared row list between sets is safe: BuildDataTable has
                    // already copied each row into DataRow cells, so earlier tables keep their
                    // data.
                    _data.Clear();
                    for (int i = 0; i < AssessmentCase.MultipleFatigueResults[fl].Count; i++)
                    {
                        _data.Add(NewListFromFatigueResult(AssessmentCase.MultipleFatigueResults[fl][i], resultsType, _columnHeader));
                    }
                    ds.Tables.Add(BuildDataTable(resultTypes.Keys.ElementAt(mf), _columnHeader, _data));
                }
            }
        }

        /// <summary>
        /// Gets the probabilistic data set.
        /// </summary>
        /// <param name="assessmentCase">The assessment case.</param>
        /// <returns></returns>
        public DataSet GetProbabilisticDataSet(AssessmentCase assessmentCase)
        {
            // Only AssessmentCase is set here; _flawViewModel keeps whatever an earlier call
            // stored. When it is null, both the "Final a" and "Final c" columns are included.
            AssessmentCase = assessmentCase;
           
            DataSet retValue = new DataSet();
            const string tableName = "Probabilistic Results";

            var _columnHeader = new List<string>();
            var _data = new List<List<object>>();

            // The combined Fatigue|Fracture value turns on both flags, so such a run gets both the
            // fracture and the fatigue column groups.
            var fatigue = assessmentCase.CalculationSolver == CalculationType.Fatigue || assessmentCase.CalculationSolver == (CalculationType.Fatigue|CalculationType.Fracture);
            var fracture = assessmentCase.CalculationSolver == CalculationType.Fracture || assessmentCase.CalculationSolver == (CalculationType.Fatigue | CalculationType.Fracture);

            // Only distributions marked as used, with a distribution chosen, give a column, as in
            // the samples. Row cells come from ParameterValues
            // in order, so that list is assumed to contain just the used parameters, in the same
            // order.
            foreach (var dist in assessmentCase.ProbabilisticSettings.Distributions)
            {
                if (!dist.Use || string.IsNullOrEmpty(dist.DistributionName)) continue;
                _columnHeader.Add(dist.Parameter);
            }


            if (fracture)
            {
                _columnHeader.Add("Lr");
                _columnHeader.Add("Kr");
                _columnHeader.Add("Result");
            }

            if (fatigue)
            {
                _columnHeader.Add("Blocks");
                if (_flawViewModel == null || _flawViewModel.UsesA)
                {
                    _columnHeader.Add("Final a");
                }
                if (_flawViewModel == null || _flawViewModel.UsesC)
                {
                    _columnHeader.Add("Final c");
                }
            }
            // The final column order is: used parameters, then the fracture group, then the
            // fatigue group, then Errors and Result Code. Each row below is built in exactly this
            // order.
            _columnHeader.Add("Errors");
            _columnHeader.Add("Result Code");

            // Only the first probabilistic result entry is tabulated; a run that gave none gives
            // an empty set.
            if (!assessmentCase.ProbabilisticResults.TryGetValue(0, out ProbabilisticResult pr)) return retValue;
            foreach (ResultSet rs in assessmentCase.ProbabilisticResults[0].Results)
            {
                List<object> row = new List<object>();
                foreach (var col in rs.ParameterValues)
                {
                    row.Add(col);
                }
                if (fracture)
                {
                    // A sample without Lr values keeps its row length by using placeholder cells;
                    // BuildDataTable types each column from the longest row.
                    if (rs.Lr == null)
                    {
                        row.Add("-1");
                        row.Add("-1");
                        row.Add("Missing Result");
                    }
                    else
                    {
                        // Only the first entry of the Lr and Kr arrays is shown for each sample.
                        row.Add(rs.Lr[0]);
                        row.Add(rs.Kr[0]);
                        row.Add(rs.Result);
                    }
                }
                if (fatigue)
                {
                    row.Add(rs.Blocks);
                    if (_flawViewModel == null || _flawViewModel.UsesA)
                    {
                        row.Add(rs.Finala);
                    }
                    if (_flawViewModel == null || _flawViewModel.UsesC)
                    {
                        row.Add(rs.Finalc);
                    }
                }
                row.Add(rs.Errors.Trim());
                row.Add(rs.ResultCode);
                _data.Add(row);
            }
            retValue.Tables.Add(BuildDataTable(tableName, _columnHeader, _data));
            // The summary table always has exactly one row holding the pass, failure and error
            // counts and the POF of the first probabilistic result.
            retValue.Tables.Add(BuildDataTable("Probability of Failure", new List<string> { "Passes", "Failures", "Errors", "POF" }, new List<List<object>> { new List<object> { pr.Passes, pr.Failures, pr.Errors, pr.POF } }));
            // The per-block table is added only when the result has fatigue POF entries, with one
            // row per entry.
            if (pr.FatiguePOF != null && pr.FatiguePOF.Count > 0)
                retValue.Tables.Add(BuildDataTable("Probability of Failure per Blocks", new List<string> { "Blocks", "POF" }, pr.FatiguePOF.Select(p => new List<object> { p.Blocks, p.POF }).ToList()));
            return retValue;
        }

        

        /// <summary>
        /// Gets the data set for the intermediate variables.
        /// </summary>
        /// <param name="assessmentCase">The assessment case.</param>
        /// <param name="flawViewModel"></param>
        /// <returns></returns>
        public DataSet GetIntermediateDataSet(AssessmentCase assessmentCase, IVMFlaw flawViewModel)
        {
            AssessmentCase = assessmentCase;
            this._flawViewModel = flawViewModel;
            DataSet retValue = new DataSet();

            if (AssessmentCase.Probabilistic)
            {
                retValue = GetProbabilisticDataSet(assessmentCase);
            }
            else
            {
                switch (AssessmentCase.CalculationSolver)
                {
                    case CalculationType.NotSet:
                        break;
                    case CalculationType.Fatigue:
                    case CalculationType.FatigueBackwards:
                        // The fatigue tables are added to the existing set. A backwards-fatigue
                        // run also gets its results table merged in; the table names differ, so
                        // Merge adds it as a new table.
                        GetFatigueDataSets(retValue, assessmentCase, this._flawViewModel);
                        if (AssessmentCase.CalculationSolver == CalculationType.FatigueBackwards)
                            retValue.Merge(BackwardsFatigueResultDataSet(assessmentCase, this._flawViewModel));
                        break;
                    case CalculationType.Fracture:
                    case CalculationType.MultiAxialFracture:
                        // retValue is replaced here by the fracture pages, and the
                        // sensitivity/criticality table is merged onto them.
                        retValue = GetFractureDataSet(assessmentCase, this._flawViewModel);
                        retValue.Merge(SensitiveCriticalResultDataSet(assessmentCase));
                        if (assessmentCase.BackcheckResults.Count > 0)
                            retValue.Tables.Add(BuildDataTable("Back-check", new List<string> { "Parameter", "Lr", "Kr", "Angle", "Warning" }, assessmentCase.BackcheckResults.Select(b => new List<object> { b.BackcheckParameter.ToString(), b.Lr, b.Kr, b.Angle, b.Warning }).ToList()));
                        break;
                    case (CalculationType.Fracture | CalculationType.Fatigue):
                        retValue = GetFractureDataSetsForFractureAndFatigueCase(assessmentCase, this._flawViewModel);
                        break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Adds the backwards-fatigue columns. The a/c ratio column comes first, only when both a
        /// and c are used. Then initial, final and difference (%) groups follow, each holding a, c
        /// and p in that order for the dimensions used. Blocks and Warnings come last.
        /// AddRowForBackwardsFatigue writes cells by the same positions. Example: a and c used, no
        /// p, gives 9 columns.
        /// </summary>
        private static void AddHeadersForBackwardsFatigue(DataTable _dt, IVMFlaw flawViewModel)
        {
            if (flawViewModel.UsesA && flawViewModel.UsesC)
            {
                _dt.Columns.Add("a/c ratio to determinine initial flaw size estimate", typeof(double));
            }
            string aprefix = (flawViewModel.View2a) ? "2a" : "a";
            string cprefix = (flawViewModel.View2c) ? "2c" : "c";
            // The delegate runs once per stage in array order, which groups the columns by stage
            // rather than by dimension.
            Array.ForEach(new string[]
                                {
                                    "initial",
                                    "final",
                                    "difference (%)"
                                },
                      delegate(string postfix)
                          {
                              if (flawViewModel.UsesA)
                              {
                                  _dt.Columns.Add(string.Format("{0} {1}", aprefix, postfix), typeof (double));
                              }
                              if (flawViewModel.UsesC)
                              {
                                  _dt.Columns.Add(string.Format("{0} {1}", cprefix, postfix), typeof (double));
                              }

                              if (flawViewModel.UsesP)
                              {
                                  _dt.Columns.Add(string.Format("p {0}", postfix), typeof (double));
                              }
                          });
            _dt.Columns.Add("Blocks", typeof(double));
            _dt.Columns.Add("Warnings", typeof(string));
        }

        /// <summary>
        /// Writes one backwards-fatigue row by position, in the order of
        /// AddHeadersForBackwardsFatigue, and returns the next free index for the caller's Warnings
        /// cell. Initial and final a and c are doubled in the 2a/2c view, but the percentage
        /// differences are not, because scaling both values leaves a percentage unchanged. Example:
        /// a initial 2 and final 4 with View2a give 4 and 8.
        /// </summary>
        private static int AddRowForBackwardsFatigue(DataRow _dr, BackwardsFatigueResult value, IVMFlaw flawViewModel)
        {
            int index = 0;
            if (flawViewModel.UsesA && flawViewModel.UsesC)
                _dr[index++] = value.initialRatio;

            double aview = flawViewModel.View2a ? 2 : 1;
            double cview = flawViewModel.View2c ? 2 : 1;

            if (flawViewModel.UsesA)
            {
                _dr[index++] = value.aInitial*aview;
            }
            if (flawViewModel.UsesC)
            {
                _dr[index++] = value.cInitial*cview;
            }
            if (flawViewModel.UsesP)
            {
                _dr[index++] = value.pInitial;
            }
            if (flawViewModel.UsesA)
            {
                _dr[index++] = value.aFinal*aview;
            }
            if (flawViewModel.UsesC)
            {
                _dr[index++] = value.cFinal*cview;
            }
            if (flawViewModel.UsesP)
            {
                _dr[index++] = value.pFinal;
            }
            if (flawViewModel.UsesA)
            {
                _dr[index++] = value.aDifference;
            }
            if (flawViewModel.UsesC)
            {
                _dr[index++] = value.cDifference;
            }
            if (flawViewModel.UsesP)
            {
                _dr[index++] = value.pDifference;
            }
            _dr[index++] = value.Blocks;
            return index;
        }


        /// <summary>
        /// Gets the IResults for back wall thinning fatigue.
        /// </summary>
        /// <returns></returns>
        public static DataSet BackwardsFatigueResultDataSet(AssessmentCase assessmentCase, IVMFlaw flawViewModel)
        {
            // Uses no instance state, so it can be called without setting AssessmentCase; every
            // BackwardsFatigueResults value gives one row.
            DataSet retValue = new DataSet();
            DataTable _dt = new DataTable("BackwardsFatigueResults");

            AddHeadersForBackwardsFatigue(_dt, flawViewModel);

            foreach (var value in assessmentCase.BackwardsFatigueResults.Values)
            {
                DataRow _dr = _dt.NewRow();

                int index = AddRowForBackwardsFatigue(_dr, value, flawViewModel);

                // The index returned by AddRowForBackwardsFatigue points at the Warnings column.
                // Example: with a and c used and no p, the error condition goes in column 8.
                _dr[index++] = value.ErrorCondition;

                _dt.Rows.Add(_dr);
            }

            retValue.Tables.Add(_dt);
            return retValue;
        }

        /// <summary>
        /// Gets the data set for the sensitive critical calculations.
        /// </summary>
        /// <returns></returns>
        public DataSet SensitiveCriticalResultDataSet(AssessmentCase assessmentCase)
        {
            DataSet retValue = new DataSet();
            DataTable _dt = new DataTable("SensitiveCriticalResults");

            if (assessmentCase == null || assessmentCase.GlobalResults == null || assessmentCase.GlobalResults.Count < 1) return retValue;

            var sensitiveCriticalOnlyColumns = SensitivityCriticalityParameter.IsOn(assessmentCase.SensitivitySolverSettings);
            var criticalOnlyColumn = SensitivityCriticalityParameter.IsOn(assessmentCase.CriticalitySolverSettings);

            // The parameters of the first entry in key order give the column captions, which are
            // taken to apply to every global result.
            int firstKey = assessmentCase.GlobalResults.Keys.ElementAt(0);

            if (sensitiveCriticalOnlyColumns || criticalOnlyColumn)
            {
                string critcolheader = "";
                string sensicolheader = "";

                if (criticalOnlyColumn)
                {
                    // The view model built here is searched by parameter key to find the critical
                    // parameter's display description. When no key matches, the heading stays
                    // empty.
                    var spvm = VMSensitiveCritical.CreateViewModelForParameter(assessmentCase, false);
                    foreach (var item in spvm.CriticalityParameters)
                    {
                        if (item.Key == assessmentCase.GlobalResults[firstKey].CriticalParameter)
                        {
                            critcolheader = string.Format("Critical Parameter ({0})", item.Value.DisplayDescription);
                            break;
                        }
                    }
                }
                if (sensitiveCriticalOnlyColumns)
                {
                    var spvm = VMSensitiveCritical.CreateViewModelForParameter(assessmentCase, true);
                    foreach (var item in spvm.SensitivityParameters)
                    {
                        if (item.Key == assessmentCase.GlobalResults[firstKey].SensitiveParameter)
                        {
                            sensicolheader = string.Format("Sensitivity Parameter ({0})", item.Value.DisplayDescription);
                            break;
                        }
                    }
                }


                if (sensitiveCriticalOnlyColumns)
                {
                    _dt.Columns.Add(sensicolheader, typeof(double));
                }
                if (criticalOnlyColumn)
                {
                    _dt.Columns.Add(critcolheader, typeof(double));
                }
                _dt.Columns.Add("Lr", typeof(double));
                _dt.Columns.Add("Kr", typeof(double));
                _dt.Columns.Add("Result", typeof(string));
                _dt.Columns.Add("Errors/Warnings", typeof(string));

                // The cells are written by position in the same order as the columns above, and
                // the rows follow the enumeration order of GlobalResults.Values.
                foreach (var value in assessmentCase.GlobalResults.Values)
                {
                    DataRow _dr = _dt.NewRow();
                    int index = 0;
                    if (sensitiveCriticalOnlyColumns)
                        _dr[index++] = value.SensitiveValue;
                    if (criticalOnlyColumn)
                        _dr[index++] = value.CriticalValue;

                    _dr[index++] = value.Lr;
                    _dr[index++] = value.Kr;
                    _dr[index++] = VMResults.FADResultString(value.Result);
                    _dr[index++] = value.Errors.ForReportingError();
                    _dt.Rows.Add(_dr);
                }
            }
            retValue.Tables.Add(_dt);
            return retValue;
        }
        #endregion            
    }
}
