/*
 * Wraps a CyclicStresses object so a binding view can check its fields: Ktm, Ktb, Increments,
 * Blocks and the cyclic stress data list. The IDataErrorInfo indexer, CheckParameters and IsValid
 * all route through GetValidationError, driven by the names in ValidatedProperties. IsDirty and
 * RequiresCalculation are plain flags whose setters only store the value and raise no
 * PropertyChanged. The wrapped object is set once in the constructor and read afresh on every
 * validation call.
 */
using System;
using System.ComponentModel;

using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue;

using ConstPair = System.Collections.Generic.KeyValuePair<VELVETRO.CYVAVIO.Types.ConstantVariable, double>;
using ErrList = VELVETRO.CYVAVIO.Types.ErrorList;
using ErrObj = VELVETRO.CYVAVIO.Types.ErrorMessage;
using SenCritPara = System.Collections.Generic.Dictionary<VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter, VELVETRO.CYVAVIO.DataModel.SolverSettings.SensitivityCriticalityParameter>;

namespace VELVETRO.CYVAVIO.ViewModel.Fatigue
{
	#region VMCyclicStresses    

	[Serializable()]
	public class VMCyclicStresses : INotifyPropertyChanged, IDataErrorInfo, IViewModel
	{
		#region Member Data Declaration

		/// <summary>
		/// Every Validate method reads this object directly, so validation always reflects its
		/// current values.
		/// </summary>
		private readonly CyclicStresses _cyclicStresses;

		private bool m_IsDirty;
		private bool m_RequiresCalculation;

		#endregion

		#region Interface Methods Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		public bool IsDirty
		{
			get { return m_IsDirty; }
			set
			{
				// Setting the same value returns early; the setter otherwise only stores it.
				if(m_IsDirty == value) return;
				m_IsDirty = value;
			}
		}

		public bool RequiresCalculation
		{
			get
			{ 
				return this.m_RequiresCalculation; 
			}
			set
			{
				if(m_RequiresCalculation == value) return;
				m_RequiresCalculation = value;
			}
		}

		/// <summary>
		/// Part of the IDataErrorInfo Interface.
		/// Always returns null.
		/// </summary>
		string IDataErrorInfo.Error { get { return null; } }

		/// <summary>
		/// Part of the IDataErrorInfo Interface
		/// The WPF Binding Infrastructure will call this
		/// with the appropriate PropertyName.  
		/// </summary>
		string IDataErrorInfo.this[string propertyName]
		{
			get
			{
				string msg = GetValidationError(propertyName);
				return msg;
			}
		}

		/// <summary>
		/// Performs Validation on the Given Property.
		/// Only the names listed in ValidatedProperties are checked.
		/// </summary>
		private string GetValidationError(string propertyName)
		{
			// Names outside ValidatedProperties get no error. A new check needs both an entry in
			// that array and a case in the switch below, or it is silently skipped.
			if(Array.IndexOf(ValidatedProperties, propertyName) < 0)
				return null;

			string error = null;

			// Check the Argument passed in, and do 
			// appropriate validation for the given Property.
			switch(propertyName)
			{
				case "ktm":
					error = ValidateKtm();
					break;
				case "ktb":
					error = ValidateKtb();
					break;
				case "increments":
					error = ValidateIncrements();
					break;
				case "blocks":
					error = ValidateBlocks();
					break;
				case "spectra":
					error = ValidateSpectra();
					break;
			}

			return error;
		}

		private string ValidateKtm()
		{
			if(_cyclicStresses.Ktm <= 0)
				return String.Format(CommonStrings.STR_ErrorKtm, _cyclicStresses.Ktm);

			return null;
		}

		private string ValidateKtb()
		{
			if(_cyclicStresses.Ktb <= 0)
				return String.Format(CommonStrings.STR_ErrorKtb, _cyclicStresses.Ktb);

			return null;
		}

		private string ValidateIncrements()
		{
			// Increments must be a positive whole number: 2.5 fails because Math.Floor gives 2,
			// while 3.0 passes.
			if(_cyclicStresses.Increments <= 0 || _cyclicStresses.Increments != Math.Floor(_cyclicStresses.Increments))
				return String.Format(CommonStrings.STR_ErrorIncrements, _cyclicStresses.Increments);

			return null;
		}

		private string ValidateBlocks()
		{
			if (_cyclicStresses.Blocks <= 0)
				return String.Format(CommonStrings.STR_ErrorBlocks, _cyclicStresses.Blocks);

			return null;
		}

		private string ValidateSpectra()
		{
			// An empty stress list is an error; this message takes no format argument.
			if(_cyclicStresses.CyclicStressData.Count == 0)
				return CommonStrings.STR_ErrorCyclicStressData;

			return null;
		}

		/// <summary>
		/// Validates every property and collects the errors found.
		/// </summary>
		public VELVETRO.CYVAVIO.Types.ErrorList CheckParameters()
		{
			ErrList errors = new ErrList();

			foreach(string property in ValidatedProperties)
			{
				string msg = GetValidationError(property);
				// Each failing property becomes one error entry at Error level, in the order of
				// ValidatedProperties.
				if(!String.IsNullOrEmpty(msg))
					errors.Add(new ErrObj(property, msg, 1, VELVETRO.CYVAVIO.Types.ErrorLevel.Error));
			}

			return errors;
		}

		public bool IsValid
		{
			get
			{
				// Stops at the first failing property, whereas CheckParameters collects every
				// error.
				foreach(string property in ValidatedProperties)
					if(GetValidationError(property) != null)
						return false;

				return true;
			}
		}

		public SenCritPara SensitivityParameters
		{
			get
			{
				// Both parameter sets return null here, so callers must handle null rather than an
				// empty dictionary.
				return null;
			}
		}

		public SenCritPara CriticalityParameters
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The array of Properties that will be validated.
		/// </summary>
		private static readonly string[] ValidatedProperties = new string[] {
			        "ktm",
			        "ktb",
			        "increments",
			        "blocks",
			        "spectra" 
		};

		#endregion

		#region Constructor

		/// <summary>
		/// Nothing is checked at construction; values are validated only when queried.
		/// </summary>
		public VMCyclicStresses(CyclicStresses _stresses)
		{
			this._cyclicStresses = _stresses;
		}

		#endregion
	}
	#endregion	
}
