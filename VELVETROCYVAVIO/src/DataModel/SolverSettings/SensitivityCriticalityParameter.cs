using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.SolverSettings
{
    /// <summary>
    /// The parameter a sensitivity or criticality study varies, its range and steps, and how to
    /// read and write it on a case. Tags 2900 to 2907; the read and write delegates are not
    /// stored and are set again from the parameter's view model.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class SensitivityCriticalityParameter
    {
        public SensitivityCriticalityParameter()
        {
        }

        public SensitivityCriticalityParameter(SensitiveCriticalParameter parameter, string displayDescription,
            Func<AssessmentCase, double> getValue, Action<AssessmentCase, double> setValue)
        {
            Parameter = parameter;
            DisplayDescription = displayDescription;
            GetValue = getValue;
            SetValue = setValue;
        }

        [ProtoMember(2900)]
        public SensitiveCriticalParameter Parameter { get; set; }

        [ProtoMember(2901)]
        public string DisplayDescription { get; set; }

        [ProtoMember(2902)]
        public double InitialValue { get; set; }

        [ProtoMember(2903)]
        public double FinalValue { get; set; }

        [ProtoMember(2904)]
        public int Steps { get; set; }

        [ProtoMember(2905)]
        public double InitialStepSize { get; set; }

        [ProtoMember(2906)]
        public double MaximumStepSize { get; set; }

        [ProtoMember(2907)]
        public int MaximumSteps { get; set; }

        [NonSerialized]
        private Func<AssessmentCase, double> _getValue;

        [NonSerialized]
        private Action<AssessmentCase, double> _setValue;

        public Func<AssessmentCase, double> GetValue
        {
            get { return _getValue; }
            set { _getValue = value; }
        }

        public Action<AssessmentCase, double> SetValue
        {
            get { return _setValue; }
            set { _setValue = value; }
        }

        /// <summary>
        /// True when a study is set up with this parameter.
        /// </summary>
        public static bool IsOn(SensitivityCriticalityParameter parameter)
        {
            return parameter != null && parameter.Parameter != SensitiveCriticalParameter.NotSet;
        }
    }
}
