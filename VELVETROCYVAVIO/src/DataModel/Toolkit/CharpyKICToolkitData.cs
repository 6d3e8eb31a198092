/*
 * Holds the numeric inputs, temperatures, selections and results of one toolkit calculation as
 * properties on DataObject, with no calculation of its own. Nearly every setter skips a value
 * equal to the stored one, and otherwise stores it and raises OnPropertyChanged with the property
 * name; Correlation is the exception and only stores. Two fields start at non-default values: Pf
 * at 0.05 and KToughnessType at UnitType.KToughness1. Clone duplicates the whole object shallowly,
 * so copies keep those values as they stand.
 */
using System;
using System.Xml.Serialization;
using DeployLX.Licensing.v5;
using DeployLX.Licensing.v5.Model;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    [Serializable]
    public class CharpyKICToolkitData : DataObject
    {


        private CharpyKICCorrelation _Correlation;
        public CharpyKICCorrelation Correlation
        {
            get { return _Correlation; }
            set
            {
                // Correlation is stored without an equality check or OnPropertyChanged, so
                // listeners bound to it are not told when it changes.
                _Correlation = value;
            }
        }


        private double _Cv;
        public double Cv
        {
            get { return _Cv; }
            set
            {
                // Because double == makes NaN unequal to itself, assigning NaN to any numeric
                // property here notifies on every set, while setting -0.0 over 0.0 counts as no
                // change.
                if (_Cv == value) return;
                _Cv = value;
                OnPropertyChanged("Cv");
            }
        }

        private double _Cvus;
        public double Cvus
        {
            get { return _Cvus; }
            set
            {
                if (_Cvus == value) return;
                _Cvus = value;
                OnPropertyChanged("Cvus");
            }
        }

        private double _yield;
        public double Yield
        {
            get { return _yield; }
            set
            {
                if (_yield == value) return;
                _yield = value;
                OnPropertyChanged("Yield");
            }
        }

        private double _E;
        public double E
        {
            get { return _E; }
            set
            {
                if (_E == value) return;
                _E = value;
                OnPropertyChanged("E");
            }
        }

        private double _V;
        public double v
        {
            get { return _V; }
            set
            {
                if (_V == value) return;
                _V = value;
                OnPropertyChanged("v");
            }
        }

        private double _B;
        public double B
        {
            get { return _B; }
            set
            {
                if (_B == value) return;
                _B = value;
                OnPropertyChanged("B");
            }
        }

        private double _Kmat;
        public double Kmat
        {
            get { return _Kmat; }
            set
            {
                if (_Kmat == value) return;
                _Kmat = value;
                OnPropertyChanged("Kmat");
            }
        }

        private double _T;
        public double T
        {
            get { return _T; }
            set
            {
                if (_T == value) return;
                _T = value;
                OnPropertyChanged("T");
            }
        }

        private double _T0;
        public double T0
        {
            get { return _T0; }
            set
            {
                if (_T0 == value) return;
                _T0 = value;
                OnPropertyChanged("T0");
            }
        }

        /// <summary>
        /// Pf starts at 0.05 rather than 0 through this field initializer, so a new object already
        /// holds that value before any setter runs, and no notification is raised for it.
        /// </summary>
        private double _Pf = 0.05;
        public double Pf
        {
            get { return _Pf; }
            set
            {
                if (_Pf == value) return;
                _Pf = value;
                OnPropertyChanged("Pf");
            }
        }

        private double _T27J;
        public double T27J
        {
            get { return _T27J; }
            set
            {
                if (_T27J == value) return;
                _T27J = value;
                OnPropertyChanged("T27J");
            }
        }
        private double tus;

        public double Tus {
            get { return tus; }
            set {
                if (tus == value) return;
                tus = value;
                OnPropertyChanged("Tus");
            }
        }
        private double tCv;

        public double TCv {
            get { return tCv; }
            set {
                if (tCv == value) return;
                tCv = value;
                OnPropertyChanged("TCv");
            }
        }


        /// <summary>
        /// No code in this class links AvailableData to Cv, Cvus, T27J, Tus or TCv; those values
        /// are kept whatever AvailableData holds, so changing it clears none of them.
        /// </summary>
        private CharpyKICAvailableData availableData;

        public CharpyKICAvailableData AvailableData {
            get { return availableData; }
            set {
                if (value == availableData) return;
                availableData = value;
                OnPropertyChanged("AvailableData");
            }
        }
        private double _TToUseForGivenTemperature;

        public double TToUseForGivenTemperature
        {
            get { return _TToUseForGivenTemperature; }
            set
            {
                if (_TToUseForGivenTemperature == value) return;
                _TToUseForGivenTemperature = value;
                OnPropertyChanged("TToUseForGivenTemperature");
            }
        }


        /// <summary>
        /// KToughnessType defaults to UnitType.KToughness1, so a fresh object reports that unit
        /// until it is set; assigning KToughness1 to a fresh object raises no notification.
        /// </summary>
        private UnitType _KToughnessType = UnitType.KToughness1;
        public UnitType KToughnessType
        {
            get { return _KToughnessType; }
            set
            {
                if (_KToughnessType == value) return;
                _KToughnessType = value;
                OnPropertyChanged("KToughnessType");
            }
        }

        /// <summary>
        /// TemperatureToUse and TToUseForGivenTemperature are independent fields: changing the
        /// selection neither updates nor clears the stored temperature.
        /// </summary>
        private TemperatureToUseForCharpyKIC _TemperatureToUse;
        public TemperatureToUseForCharpyKIC TemperatureToUse
        {
            get { return _TemperatureToUse; }
            set
            {
                if (_TemperatureToUse == value) return;
                _TemperatureToUse = value;
                OnPropertyChanged("TemperatureToUse");
            }
        }

        private bool _LowSulphur;
        public bool LowSulphur
        {
            get { return _LowSulphur; }
            set
            {
                if (_LowSulphur == value) return;
                _LowSulphur = value;
                OnPropertyChanged("LowSulphur");
            }
        }

        /// <summary>
        /// This class never sets WarnAboutUpperShelf itself; it changes only when a caller assigns
        /// it.
        /// </summary>
        private bool _WarnAboutUpperShelf;
        public bool WarnAboutUpperShelf
        {
            get { return _WarnAboutUpperShelf; }
            set
            {
                if (_WarnAboutUpperShelf == value) return;
                _WarnAboutUpperShelf = value;
                OnPropertyChanged("WarnAboutUpperShelf");
            }
        }

        /// <summary>
        /// Changing UnitScheme only stores the new value and notifies; no stored number is
        /// converted, so any conversion is left to the caller.
        /// </summary>
        private UnitSystem _UnitScheme;
        public UnitSystem UnitScheme
        {
            get { return _UnitScheme; }
            set
            {
                if (_UnitScheme == value) return;
                _UnitScheme = value;
                OnPropertyChanged("UnitScheme");
            }
        }


        private double _Tk;
        public double Tk
        {
            get { return _Tk; }
            set
            {
                if (value == _Tk) return;
                _Tk = value;
                OnPropertyChanged("Tk");
            }
        }


        /// <summary>
        /// MemberwiseClone copies every field, including the current Pf and KToughnessType and any
        /// fields declared in DataObject, without running a constructor or setters, so creating the
        /// copy raises no notifications. The copy is shallow: any reference-typed field is shared
        /// with the original rather than duplicated.
        /// </summary>
        public CharpyKICToolkitData Clone()
        {
            return (CharpyKICToolkitData)this.MemberwiseClone();
        }
    }
}
