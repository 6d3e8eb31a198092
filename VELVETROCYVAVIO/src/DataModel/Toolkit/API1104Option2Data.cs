/*
 * Holds the inputs and results of an API 1104 Option 2 fracture assessment as an XML-serializable
 * data object: the pipe geometry, anomaly size, material properties and unit system go in, and the
 * assessed Lr and Kr point, the curve arrays for the plot and the result come out. Each settable
 * property stores into its private field and then calls the inherited OnPropertyChanged with its
 * own name. It skips that call when the new value equals the stored one. ResultStr is derived from
 * Result on every read rather than stored.
 */
using System;
using System.Xml.Serialization;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// DataModel for API 1104 Option 2 toolkit.
    /// Contains all required data for the FAD assessment
    /// </summary>
    [Serializable]
    [XmlRoot("API1104Option2Data")]
    public class API1104Option2Data : DataObject
    {
        #region Private Variables

        /// <summary>
        /// Backing fields for the public properties. XmlSerializer writes and reads the public
        /// properties, not these private fields, so a new value needs both a field and a public
        /// read/write property to be saved.
        /// </summary>
        private FADResult _Result;
        private bool _EstimateYT;
        private double[] _FADKr;
        private double[] _FADLr;
        private double _Kr;
        private double _Lr;
        private UnitSystem _UnitScheme;
        private double _DMat;
        private double _UTS;
        private double _Yield;
        private double _V;
        private double _E;
        private double _Pm;
        private double _OD;
        private double _C;
        private double _B;
        private double _A;

        /// <summary>
        /// Anomoly Depth
        /// </summary>
        public double a
        {
            get { return _A; }
            set
            {
                // Equal values return early, so a no-op set raises no change notification; for
                // example, setting a to 2.5 when it already holds 2.5 fires nothing. Because NaN
                // never equals itself under ==, assigning NaN raises the notification on every
                // set.
                if (_A == value)
                    return;

                // The field is written before notifying, so handlers that read a during the
                // notification see the new value.
                _A = value;
                // nameof keeps the reported name identical to the property, lowercase spelling
                // included, so renaming the property also renames the event argument.
                OnPropertyChanged(nameof(a));
            }
        }

        /// <summary>
        /// Wall Thickness of Material
        /// </summary>
        public double B
        {
            get { return _B; }
            set
            {
                if (_B == value)
                    return;

                _B = value;
                OnPropertyChanged(nameof(B));
            }
        }

        /// <summary>
        /// Anomoly Width
        /// </summary>
        public double c
        {
            get { return _C; }
            set
            {
                if (_C == value)
                    return;

                _C = value;
                OnPropertyChanged(nameof(c));
            }
        }

        /// <summary>
        /// Pipe Outside Diameter
        /// </summary>
        public double OD
        {
            get { return _OD; }
            set
            {
                if (_OD == value)
                    return;

                _OD = value;
                OnPropertyChanged(nameof(OD));
            }
        }

        /// <summary>
        /// Pipe Design Pressure
        /// </summary>
        public double Pm
        {
            get { return _Pm; }
            set
            {
                if (_Pm == value)
                    return;

                _Pm = value;
                OnPropertyChanged(nameof(Pm));
            }
        }

        /// <summary>
        /// Youngs Modulus of Material
        /// </summary>
        public double E
        {
            get { return _E; }
            set
            {
                if (_E == value)
                    return;

                _E = value;
                OnPropertyChanged(nameof(E));
            }
        }

        /// <summary>
        /// Poissons ratio of Material
        /// </summary>
        public double v
        {
            get { return _V; }
            set
            {
                if (_V == value)
                    return;

                _V = value;
                OnPropertyChanged(nameof(v));
            }
        }

        /// <summary>
        /// Yield Stress of Material (User Supplied or Estimated)
        /// </summary>
        public double Yield
        {
            get { return _Yield; }
            set
            {
                if (_Yield == value)
                    return;

                _Yield = value;
                OnPropertyChanged(nameof(Yield));
            }
        }

        /// <summary>
        /// Ultimate Tensile Strength of Material
        /// </summary>
        public double UTS
        {
            get { return _UTS; }
            set
            {
                if (_UTS == value)
                    return;

                _UTS = value;
                OnPropertyChanged(nameof(UTS));
            }
        }

        /// <summary>
        /// Material Code/Specification
        /// </summary>
        public double dMat
        {
            get { return _DMat; }
            set
            {
                if (_DMat == value)
                    return;

                _DMat = value;
                OnPropertyChanged(nameof(dMat));
            }
        }

        /// <summary>
        /// Current Unit system which data available in datamodel is sorted at
        /// </summary>
        public UnitSystem UnitScheme
        {
            get { return _UnitScheme; }
            set
            {
                // UnitScheme only records which system the stored numbers are in; this setter
                // changes no other property, so the numeric values are not converted when it is
                // assigned.
                if (_UnitScheme == value)
                    return;

                _UnitScheme = value;
                OnPropertyChanged(nameof(UnitScheme));
            }
        }

        /// <summary>
        /// Lr Value
        /// </summary>
        public double Lr
        {
            get { return _Lr; }
            set
            {
                if (_Lr == value)
                    return;

                _Lr = value;
                OnPropertyChanged(nameof(Lr));
            }
        }

        /// <summary>
        /// Kr Value
        /// </summary>
        public double Kr
        {
            get { return _Kr; }
            set
            {
                if (_Kr == value)
                    return;

                _Kr = value;
                OnPropertyChanged(nameof(Kr));
            }
        }

        /// <summary>
        /// Array of Lr Values for FAD Plot
        /// </summary>
        public double[] FADLr
        {
            get { return _FADLr; }
            set
            {
                // Arrays compare by reference. Assigning a new array with the same contents still
                // notifies, while changing elements of the current array in place never reaches
                // this setter and raises nothing.
                if (_FADLr == value)
                    return;

                _FADLr = value;
                OnPropertyChanged(nameof(FADLr));
            }
        }

        /// <summary>
        /// Array of Kr Values for FAD Plot
        /// </summary>
        public double[] FADKr
        {
            get { return _FADKr; }
            set
            {
                // This uses the same reference check as FADLr. The two arrays are set
                // independently, so nothing here keeps their lengths or index pairing in step.
                if (_FADKr == value)
                    return;

                _FADKr = value;
                OnPropertyChanged(nameof(FADKr));
            }
        }

        /// <summary>
        /// FAD result
        /// </summary>
        public FADResult Result
        {
            get { return _Result; }
            set
            {
                if (_Result == value)
                    return;

                _Result = value;
                OnPropertyChanged(nameof(Result));
            }
        }

        /// <summary>
        /// Result Cast to String
        /// </summary>
        public string ResultStr
        {
            // Computed on each read by passing Result to VMResults.FADResultString. Having no
            // setter, it is not written by XmlSerializer, which handles only read/write
            // properties. The Result setter notifies under the name Result.
            get { return ViewModel.Results.VMResults.FADResultString(Result); }
        }

        /// <summary>
        /// Yield Estimation Flag
        /// </summary>
        public bool EstimateYT
        {
            get { return _EstimateYT; }
            set
            {
                // EstimateYT is stored independently of Yield; setting it does not change Yield
                // here, so any estimation of Yield happens outside these setters.
                if (_EstimateYT == value)
                    return;

                _EstimateYT = value;
                OnPropertyChanged(nameof(EstimateYT));
            }
        }

        #endregion
    }
}
