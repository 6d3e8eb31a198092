/*
 * Holds the hardness to yield strength and UTS toolkit's values as bindable properties: a unit
 * scheme, an Hv10 hardness, option flags, a temperature, and room-temperature, general and
 * hardness-based yield strength and UTS values. Each setter stores the value and calls
 * OnPropertyChanged with the property's name only when the value differs. No property here derives
 * a value from another, so every value is set from outside.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// Inputs and results of the hardness to yield strength and UTS toolkit.
    /// </summary>
    [Serializable]
    public class HardnessYieldUTSData : DataObject
    {
        /// <summary>
        /// Changing UnitScheme converts no stored number, so every double keeps the value it had.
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

        private double _Hv10;
        public double Hv10
        {
            get { return _Hv10; }
            set
            {
                // Equality is exact floating-point ==, so 300 and 300.0000001 count as different
                // and both lead to a call; NaN always does.
                if (_Hv10 == value) return;
                _Hv10 = value;
                OnPropertyChanged("Hv10");
            }
        }

        private bool _ParentMaterial;
        public bool ParentMaterial
        {
            get { return _ParentMaterial; }
            set
            {
                if (_ParentMaterial == value) return;
                _ParentMaterial = value;
                OnPropertyChanged("ParentMaterial");
            }
        }

        private bool _CalculateYield;
        public bool CalculateYield
        {
            get { return _CalculateYield; }
            set
            {
                if (_CalculateYield == value) return;
                _CalculateYield = value;
                OnPropertyChanged("CalculateYield");
            }
        }

        /// <summary>
        /// TemperatureInput and Temperature are independent, so clearing the flag leaves
        /// Temperature as it was.
        /// </summary>
        private bool _TemperatureInput;
        public bool TemperatureInput
        {
            get { return _TemperatureInput; }
            set
            {
                if (_TemperatureInput == value) return;
                _TemperatureInput = value;
                OnPropertyChanged("TemperatureInput");
            }
        }

        private double _Temperature;
        public double Temperature
        {
            get { return _Temperature; }
            set
            {
                if (_Temperature == value) return;
                _Temperature = value;
                OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// This setter only stores the flag; it does not read or change YieldStrengthRT or UTSRT.
        /// </summary>
        private bool _CalculateFromRoomTemperatureYield;
        public bool CalculateFromRoomTemperatureYield
        {
            get { return _CalculateFromRoomTemperatureYield; }
            set
            {
                if (_CalculateFromRoomTemperatureYield == value) return;
                _CalculateFromRoomTemperatureYield = value;
                OnPropertyChanged("CalculateFromRoomTemperatureYield");
            }
        }

        private double _YieldStrengthRT;
        public double YieldStrengthRT
        {
            get { return _YieldStrengthRT; }
            set
            {
                if (_YieldStrengthRT == value) return;
                _YieldStrengthRT = value;
                OnPropertyChanged("YieldStrengthRT");
            }
        }

        private double _UTSRT;
        public double UTSRT
        {
            get { return _UTSRT; }
            set
            {
                if (_UTSRT == value) return;
                _UTSRT = value;
                OnPropertyChanged("UTSRT");
            }
        }

        /// <summary>
        /// YieldStrength and UTS are kept apart from YieldFromHv and UTSFromHv below, so setting
        /// one pair leaves the other unchanged.
        /// </summary>
        private double _YieldStrength;
        public double YieldStrength
        {
            get { return _YieldStrength; }
            set
            {
                if (_YieldStrength == value) return;
                _YieldStrength = value;
                OnPropertyChanged("YieldStrength");
            }
        }

        private double _UTS;
        public double UTS
        {
            get { return _UTS; }
            set
            {
                if (_UTS == value) return;
                _UTS = value;
                OnPropertyChanged("UTS");
            }
        }

        private double _YieldFromHv;
        public double YieldFromHv
        {
            get { return _YieldFromHv; }
            set
            {
                if (_YieldFromHv == value) return;
                _YieldFromHv = value;
                OnPropertyChanged("YieldFromHv");
            }
        }

        private double _UTSFromHv;
        public double UTSFromHv
        {
            get { return _UTSFromHv; }
            set
            {
                // As in the other setters, the literal must match the property name exactly.
                if (_UTSFromHv == value) return;
                _UTSFromHv = value;
                OnPropertyChanged("UTSFromHv");
            }
        }
    }
}
