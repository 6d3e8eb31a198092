/*
 * Event data holding a progress percentage and a status message, both set by the constructor and
 * still writable afterwards.
 */
using System;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class ProgressPercentageChanged : EventArgs
    {
        /// <summary>
        /// No range check here, so values outside 0 to 100 pass through unchanged.
        /// </summary>
        public int percent
        {
            get;
            set;
        }
        public string UpdateMessage
        {
            get;
            set;
        }
        public ProgressPercentageChanged(int _pct, string _updateMsg)
        {
            percent = _pct;
            UpdateMessage = _updateMsg;
        }
    }
}
