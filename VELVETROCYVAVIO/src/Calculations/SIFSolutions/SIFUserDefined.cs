using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.Stresses;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using System;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions
{
	public class SIFUserDefined : BaseSIFSolution, ICalculation
	{
		readonly Common.Logging.ILog _log = Common.Logging.LogManager.GetLogger("SIFUserDefined");
		public SIFUserDefined()
		{
			// The fatigue location key matches the "YσP" result name that KI records.
			SIFLocationStringsForFatigue = new[] { "YσP" };
		}
		public SIFUserDefined(IVMFlaw vflaw) : this()
		{
			ViewModel = vflaw;
			Flaw = vflaw.Flaw;
		}
		/// <summary>
		/// Constructor for SIF with references to he primary and secondary stress in the problem
		/// </summary>
		/// <param name="vflaw">Flaw view model</param>
		/// <param name="_ps">Primary Stress</param>
		/// <param name="_ss">Secondary Stress</param>
		public SIFUserDefined(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
		{
			this.PrimaryStress = _ps;
			this.SecondaryStress = _ss;
		}

		protected override double KI(double a)
		{
			// Y-sigma is derived as K divided by the square root of pi times a. For example, KIP
			// of 10 with a of 0.01 gives 10 / 0.1772, about 56.4. An a of zero gives an infinite
			// or NaN value.
			Results.AddResult("YσP", this.UserDefinedKIP / Math.Sqrt(Math.PI * a));
			Results.AddResult("YσS", this.UserDefinedKIS / Math.Sqrt(Math.PI * a));

			// In fatigue mode the membrane and bending results and the K sum are not recorded
			// here.
			if (this.CalculationSolver == CalculationType.Fatigue)
			{ 
				return KIF(a); 
			}

			Results.AddResult("Pm", this.Pm());
			Results.AddResult("Pb", this.Pb());
			Results.AddResult("KIP", UserDefinedKIP);
			Results.AddResult("KIS", UserDefinedKIS);
			// Each read of the user-defined K properties reruns the table interpolation when
			// TabularData is set, so these lines repeat it several times.
			Results.AddResult("KI", UserDefinedKIP + UserDefinedKIS);
			return UserDefinedKIP + UserDefinedKIS;
		}

		private double UserDefinedKIP
		{
			get
			{

				// The interpolated value is written back into UserDefinedSIF, so after this call
				// the stored KIP reflects the current flaw size.
				if (this.TabularData)
				{
					var parameters = this.ParametersForCall();
					var res = (Dictionary<string, double>)this._table.InterpolateData(parameters);
					this.UserDefinedSIF.KIP = res["KIP"];
				}

				// In the SI scheme, values in KToughness1 units are scaled by the square root of
				// 1000, about 31.62. For example, 2 becomes about 63.25.
				if (this.ViewModel.UnitScheme == UnitSystem.SI && this.UserDefinedSIF.SIFUnits == UnitType.KToughness1)
				{
					return this.UserDefinedSIF.KIP * Math.Sqrt(1000);
				}

				return this.UserDefinedSIF.KIP;
			}
		}

		/// <summary>
		/// Builds the table lookup inputs from the table's own parameter names, matched
		/// case-insensitively after trimming. Keys keep their trimmed original spelling. A repeated
		/// name makes Dictionary.Add throw.
		/// </summary>
		private Dictionary<string,double> ParametersForCall()
		{
			Dictionary<string, double> parameters = new Dictionary<string, double>();
			foreach(var item in this._table.InputParameters)
			{
				switch (item.ToLower().Trim())
				{
					case "a":
						parameters.Add(item.Trim(), this.ViewModel.a);
						break;
					case "2a":
						parameters.Add(item.Trim(), 2 * this.ViewModel.a);
						break;
					case "c":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.c);
						break;
					case "2c":
						parameters.Add(item.Trim(), 2 * this.ViewModel.Flaw.c);
						break;
					case "p":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.p);
						break;
					case "b":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.B);
						break;
					case "w":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.W);
						break;
					case "a/c":
						parameters.Add(item.Trim(), this.ViewModel.a/this.ViewModel.Flaw.c);
						break;
					case "a/b":
					// Slash, backslash and "over" spellings are accepted as the same ratio. A zero
					// divisor gives an infinite or NaN input.
					case "a\\b":
					case "a over b":
						parameters.Add(item.Trim(), this.ViewModel.a / this.ViewModel.Flaw.B);
						break;
					case "c/w":
					case "c\\w":
					case "c over w":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.c / this.ViewModel.Flaw.W);
						break;
					case "rm":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.R);
						break;
					case "b/w":
					case "b\\w":
					case "b over w":
						parameters.Add(item.Trim(), this.ViewModel.Flaw.B / this.ViewModel.Flaw.W);
						break;
					// Unrecognised parameter names are skipped, so the table receives no value for
					// them.
					default:
						break;
				}
			}
			return parameters; 
		}

		private double UserDefinedKIS
		{
			get
			{
				if (this.TabularData)
				{
					var parameters = this.ParametersForCall();
					var res = (Dictionary<string, double>)this._table.InterpolateData(parameters);
					this.UserDefinedSIF.KIS = res["KIS"];
				}

				if (this.ViewModel.UnitScheme == UnitSystem.SI && this.UserDefinedSIF.SIFUnits == UnitType.KToughness1)
				{
					return this.UserDefinedSIF.KIS * Math.Sqrt(1000);
				}

				return this.UserDefinedSIF.KIS;
			}
		}

		public UserDefinedSIF UserDefinedSIF
		{
			get { return this._userSif; }
			set { this._userSif = value; }
		}

		public bool TabularData { get; set; }

		public UserDefinedSolutionData ToolkitData
		{
			get { return this._toolkitData; }
			set
			{
				// The equality check skips rebuilding the table when the same data is assigned
				// again.
				if (this._toolkitData == value) return;
				this._toolkitData = value;
				this._table = new UserDefinedTable(this._toolkitData);
			}
		}

		#region Private Fields

		private UserDefinedSIF _userSif;
		private UserDefinedSolutionData _toolkitData;

		private UserDefinedTable _table;
		#endregion

		#region ICalculation Implementation

		public void Calculate()
		{
			Results.Clear();
			if (Results.Errors.Count != 0) return;
			
            // KI runs only when the standard flags include BS7910_2008; otherwise the cleared
            // results stay empty. Either way ResultsReady is raised afterwards.
            if ((this.StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
            {
				this.KI(this.ViewModel.a);//Call the overridden KI function to make sure we get User Defined Calcs
			}

            OnResultsReady();
		}

		public ErrorList CheckValues(DataModel.AssessmentCases.AssessmentCase acase)
		{
			Flaw = acase.GeometryData;
			CommonSetup(acase);
			return CheckValues();
		}

		/// <summary>
		/// No checks are made, so the returned list is always empty.
		/// </summary>
		public ErrorList CheckValues()
		{
			ErrorList result = new ErrorList();
			return result;
		}

		public event EventHandler ResultsReady;

		private void OnResultsReady()
		{
			if (ResultsReady != null)
			{
				ResultsReady(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
