/*
 * Holds the idealised stress-strain toolkit's inputs as nine properties on a DataObject. Every
 * setter follows one pattern. It returns at once when the new value equals the stored one;
 * otherwise it stores the value and passes the property's own name to OnPropertyChanged, so
 * assigning the same value again makes no call. No property checks its range or relates one value
 * to another, so yield and UTS stress and strain, modulus and SMYS are kept exactly as given.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// Inputs of the idealised stress-strain curve toolkit.
    /// </summary>
    [Serializable]
    public class IdealisedStressStrainData : DataObject
    {
        /// <summary>
        /// Backing field read and written only through UnitScheme; writing it directly would skip
        /// the OnPropertyChanged call.
        /// </summary>
        private UnitSystem _UnitScheme;
        public UnitSystem UnitScheme
        {
            get { return _UnitScheme; }
            set
            {
                if (_UnitScheme == value) return;
                _UnitScheme = value;
                // The name is a string literal that must match the property name exactly, so
                // renaming the property means changing this string with it.
                OnPropertyChanged("UnitScheme");
            }
        }

        private IdealisedStressStrainMethod _CalculationAlgorithm;
        public IdealisedStressStrainMethod CalculationAlgorithm
        {
            get { return _CalculationAlgorithm; }
            set
            {
                if (_CalculationAlgorithm == value) return;
                _CalculationAlgorithm = value;
                OnPropertyChanged("CalculationAlgorithm");
            }
        }

        private double _Temperature;
        public double Temperature
        {
            get { return _Temperature; }
            set
            {
                // For doubles, == treats 0.0 and -0.0 as equal, so a switch between them is
                // dropped. NaN never equals itself, so each assignment of NaN stores it again and
                // calls OnPropertyChanged.
                if (_Temperature == value) return;
                _Temperature = value;
                OnPropertyChanged("Temperature");
            }
        }

        private double _YoungsModulus;
        public double YoungsModulus
        {
            get { return _YoungsModulus; }
            set
            {
                if (_YoungsModulus == value) return;
                _YoungsModulus = value;
                OnPropertyChanged("YoungsModulus");
            }
        }

        private double _YieldStress;
        public double YieldStress
        {
            get { return _YieldStress; }
            set
            {
                if (_YieldStress == value) return;
                _YieldStress = value;
                OnPropertyChanged("YieldStress");
            }
        }

        private double _YieldStrain;
        public double YieldStrain
        {
            get { return _YieldStrain; }
            set
            {
                if (_YieldStrain == value) return;
                _YieldStrain = value;
                OnPropertyChanged("YieldStrain");
            }
        }

        private double _UTSStress;
        public double UTSStress
        {
            get { return _UTSStress; }
            set
            {
                if (_UTSStress == value) return;
                _UTSStress = value;
                OnPropertyChanged("UTSStress");
            }
        }

        private double _UTSStrain;
        public double UTSStrain
        {
            get { return _UTSStrain; }
            set
            {
                if (_UTSStrain == value) return;
                _UTSStrain = value;
                OnPropertyChanged("UTSStrain");
            }
        }

        private double _SMYS;
        public double SMYS
        {
            get { return _SMYS; }
            set
            {
                if (_SMYS == value) return;
                _SMYS = value;
                OnPropertyChanged("SMYS");
            }
        }

        private double _StrainHardeningParameter;
        public double StrainHardeningParameter
        {
            get { return _StrainHardeningParameter; }
            set
            {
                // Same guard as the other setters: only a value that differs from the stored one
                // reaches OnPropertyChanged.
                if (_StrainHardeningParameter == value) return;
                _StrainHardeningParameter = value;
                OnPropertyChanged("StrainHardeningParameter");
            }
        }
    }
}
