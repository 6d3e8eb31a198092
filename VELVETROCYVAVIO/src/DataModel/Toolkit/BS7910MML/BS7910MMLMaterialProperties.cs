/*
 * Holds the master curve toolkit's material inputs and the reference temperatures and toughnesses
 * found for it, as bindable properties. Every property follows one pattern: a private backing
 * field, a getter that returns it, and a setter. The setter returns early on an equal value;
 * otherwise it stores the value and calls the base class's OnPropertyChanged with the property's
 * own name. The class has no protobuf-net tags and no logic of its own. No setter reads or changes
 * another property.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML
{
    /// <summary>
    /// The material of the master curve toolkit and the reference temperatures and toughnesses found for it.
    /// </summary>
    [Serializable]
    public class BS7910MMLMaterialProperties : DataObject
    {
        private double _Yield20;
        public double Yield20
        {
            get { return _Yield20; }
            set
            {
                // The check uses ==, so NaN never equals the stored value and is stored with a
                // call every time it is set, while any other repeat of the current number returns
                // here.
                if (_Yield20 == value) return;
                _Yield20 = value;
                // The literal must match the property name exactly; a rename that misses it passes
                // OnPropertyChanged a name that no longer exists.
                OnPropertyChanged("Yield20");
            }
        }

        private double _PoissonRatio;
        public double PoissonRatio
        {
            get { return _PoissonRatio; }
            set
            {
                if (_PoissonRatio == value) return;
                _PoissonRatio = value;
                OnPropertyChanged("PoissonRatio");
            }
        }

        /// <summary>
        /// A bool, so repeating the current setting makes no OnPropertyChanged call.
        /// </summary>
        private bool _SingleTemperature;
        public bool SingleTemperature
        {
            get { return _SingleTemperature; }
            set
            {
                if (_SingleTemperature == value) return;
                _SingleTemperature = value;
                OnPropertyChanged("SingleTemperature");
            }
        }

        private double _T0Guess;
        public double T0Guess
        {
            get { return _T0Guess; }
            set
            {
                if (_T0Guess == value) return;
                _T0Guess = value;
                OnPropertyChanged("T0Guess");
            }
        }

        /// <summary>
        /// IncludeUncertainty and Uncertainty are independent, so Uncertainty keeps its number
        /// while the flag is off.
        /// </summary>
        private bool _IncludeUncertainty;
        public bool IncludeUncertainty
        {
            get { return _IncludeUncertainty; }
            set
            {
                if (_IncludeUncertainty == value) return;
                _IncludeUncertainty = value;
                OnPropertyChanged("IncludeUncertainty");
            }
        }

        private double _Uncertainty;
        public double Uncertainty
        {
            get { return _Uncertainty; }
            set
            {
                if (_Uncertainty == value) return;
                _Uncertainty = value;
                OnPropertyChanged("Uncertainty");
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing in this class limits its range.
        /// </summary>
        private double _ConfidenceLimit;
        public double ConfidenceLimit
        {
            get { return _ConfidenceLimit; }
            set
            {
                if (_ConfidenceLimit == value) return;
                _ConfidenceLimit = value;
                OnPropertyChanged("ConfidenceLimit");
            }
        }

        /// <summary>
        /// The three T0 stage values and the three K0 stage values are separate fields, and no
        /// setter updates another, so any consistency among them rests with the code that sets
        /// them.
        /// </summary>
        private double _T0Stage1;
        public double T0Stage1
        {
            get { return _T0Stage1; }
            set
            {
                if (_T0Stage1 == value) return;
                _T0Stage1 = value;
                OnPropertyChanged("T0Stage1");
            }
        }

        private double _T0Stage2;
        public double T0Stage2
        {
            get { return _T0Stage2; }
            set
            {
                if (_T0Stage2 == value) return;
                _T0Stage2 = value;
                OnPropertyChanged("T0Stage2");
            }
        }

        private double _T0Stage3;
        public double T0Stage3
        {
            get { return _T0Stage3; }
            set
            {
                if (_T0Stage3 == value) return;
                _T0Stage3 = value;
                OnPropertyChanged("T0Stage3");
            }
        }

        private double _K0Stage1;
        public double K0Stage1
        {
            get { return _K0Stage1; }
            set
            {
                if (_K0Stage1 == value) return;
                _K0Stage1 = value;
                OnPropertyChanged("K0Stage1");
            }
        }

        private double _K0Stage2;
        public double K0Stage2
        {
            get { return _K0Stage2; }
            set
            {
                if (_K0Stage2 == value) return;
                _K0Stage2 = value;
                OnPropertyChanged("K0Stage2");
            }
        }

        private double _K0Stage3;
        public double K0Stage3
        {
            get { return _K0Stage3; }
            set
            {
                if (_K0Stage3 == value) return;
                _K0Stage3 = value;
                OnPropertyChanged("K0Stage3");
            }
        }

        /// <summary>
        /// K0Min, KJcMed and ASTMDelta start at 0 like every other double here and change only when
        /// set from outside.
        /// </summary>
        private double _K0Min;
        public double K0Min
        {
            get { return _K0Min; }
            set
            {
                if (_K0Min == value) return;
                _K0Min = value;
                OnPropertyChanged("K0Min");
            }
        }

        private double _KJcMed;
        public double KJcMed
        {
            get { return _KJcMed; }
            set
            {
                if (_KJcMed == value) return;
                _KJcMed = value;
                OnPropertyChanged("KJcMed");
            }
        }

        /// <summary>
        /// As in the rest of the class, setting this to its current value makes no
        /// OnPropertyChanged call.
        /// </summary>
        private double _ASTMDelta;
        public double ASTMDelta
        {
            get { return _ASTMDelta; }
            set
            {
                if (_ASTMDelta == value) return;
                _ASTMDelta = value;
                OnPropertyChanged("ASTMDelta");
            }
        }
    }
}
