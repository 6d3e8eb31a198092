/*
 * Holds one result record of arrays, numbers and text, serialized through protobuf tags 4000 to
 * 4006; its setters only store values and raise no change notification.
 */
using ProtoBuf;
using System;

namespace VELVETRO.CYVAVIO.DataModel.Probabilistic
{
    [Serializable]
    [ProtoContract]
    public class ResultSet : DataObject
    {
        #region Member Variables

        private string _Errors;

        #endregion Member Variables

        #region Public Properties

        [ProtoMember(4000)]
        public string Result { get; set; }

        [ProtoMember(4001)]
        public string Errors
        {
            // Null and empty both read back as string.Empty, so callers never get null from this
            // getter.
            get { if (string.IsNullOrEmpty(_Errors)) return string.Empty; else return _Errors; }

            set { _Errors = value; }
        }

        [ProtoMember(4002)]
        public double Blocks { get; set; }

        [ProtoMember(4003)]
        public double[] Lr { get; set; }

        [ProtoMember(4004)]
        public double[] Kr { get; set; }

        /// <summary>
        /// Finala and Finalc have no ProtoMember tag, so protobuf serialization leaves them out and
        /// they come back as 0.
        /// </summary>
        public double Finala { get; set; }

        public double Finalc { get; set; }

        [ProtoMember(4005)]
        public double[] ParameterValues { get; set; }

        [ProtoMember(4006)]
        public int ResultCode { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Stores the given arrays by reference, not as copies; ParameterValues stays null and
        /// ResultCode 0.
        /// </summary>
        public ResultSet(double[] lr, double[] kr, double blocks, string result, string errors)
        {
            this.Result = result;
            _Errors = errors;
            this.Blocks = blocks;
            this.Lr = lr;
            this.Kr = kr;
        }

        public ResultSet()
        {
        }

        /// <summary>
        /// Shallow copy: the clone shares the Lr, Kr and ParameterValues arrays with the original.
        /// </summary>
        public ResultSet Clone()
        {
            return (ResultSet)MemberwiseClone();
        }

        #endregion Public Methods
    }

}
