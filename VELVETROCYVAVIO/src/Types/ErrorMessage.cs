using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.Types
{
    /// <summary>
    /// Error message class.
    /// </summary>
    [Serializable()]
    [ProtoContract()]
    public class ErrorMessage : IComparable
    {
        /// <summary>
        /// Tags 1700 to 1703 are the stored format. All four fields take part in CompareTo.
        /// </summary>
        [ProtoMember(1700)]
        public string ErrorStr { get; set; }
        [ProtoMember(1701)]
        public string Parameter { get; set; }
        [ProtoMember(1702)]
        public int ErrorID { get; set; }

        [ProtoMember(1703)]
        public ErrorLevel ErrorLevel { get; set; }

        public ErrorMessage() { }

        /// <summary>
        /// The message alone, an error.
        /// </summary>
        public ErrorMessage(string errorStr) : this(string.Empty, errorStr) { }

        public ErrorMessage(string parameter, string errorStr = "", int errorID = 0, ErrorLevel errorLevel = ErrorLevel.Error)
        {
            Parameter = parameter;
            ErrorStr = errorStr;
            ErrorID = errorID;
            ErrorLevel = errorLevel;
        }

        /// <summary>
        /// Used for compare two objects, return 0 if they are equal otherwist return 1.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if ((obj is ErrorMessage err))
            {
                if (string.Compare(err.Parameter, this.Parameter, false) == 0 && string.Compare(err.ErrorStr, this.ErrorStr, false) == 0
                    && err.ErrorID == this.ErrorID && err.ErrorLevel == this.ErrorLevel)
                {
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Used for compare two objects, if two error message have the same error string, return 0, otherwist return 1.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareToMsg(object obj)
        {
            if ((obj is ErrorMessage err))
            {
                if (string.Compare(err.Parameter, this.Parameter, false) == 0 && string.Compare(err.ErrorStr, this.ErrorStr, false) == 0)
                {
                    return 0;
                }
            }
            return 1;
        }
    }
}
