/*
 * Keeps a list of error messages, drops duplicates as they are added, and turns its contents into
 * text for reports, debugging and logging. Add and AddUniqueError reject an item that equals an
 * existing one in parameter, text, ID and level. AddUniqueErrorMsg and GetUniqueErrors compare
 * only parameter and text. The formatting methods return an empty string for an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Common.Logging;


namespace VELVETRO.CYVAVIO.Types
{
    [Serializable]
    public class ErrorList : List<ErrorMessage>
    {
        public ErrorList()
            : base()
        {
        }

        public ErrorList(int capacity) : base(capacity) { }

        /// <summary>
        /// Copies the collection as given; duplicates in it are not removed.
        /// </summary>
        public ErrorList(IEnumerable<ErrorMessage> collection) : base(collection) { }

        /// <summary>
        /// Hides rather than overrides List.Add, so the duplicate check runs only when the call is
        /// made through an ErrorList reference; calls through List&lt;ErrorMessage&gt; or a
        /// collection interface add directly.
        /// </summary>
        public void Add(ErrorMessage msg)
        {
            AddUniqueError(msg);
        }


        public void AddUniqueError(ErrorMessage err)
        {
            // Linear scan, so adding n messages one at a time costs on the order of n²
            // comparisons.
            foreach (ErrorMessage existingError in this)
            {
                if (existingError.CompareTo(err) == 0)
                {
                    return;
                }
            }
            base.Add(err);
        }

        public void AddUniqueErrorMsg(ErrorMessage err)
        {
            foreach (ErrorMessage existingError in this)
            {
                if (existingError.CompareToMsg(err) == 0)
                {
                    return;
                }
            }
            base.Add(err);
        }

        /// <summary>
        /// Case-insensitive match on Parameter; returns the first match, or null when there is
        /// none.
        /// </summary>
        public ErrorMessage HasError(string param)
        {
            foreach (ErrorMessage e in this)
            {
                if (string.Compare(e.Parameter, param, true) == 0)
                {
                    return e;
                }
            }
            return null;
        }

        public bool HasErrors()
        {
            if (this.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ErrorList GetUniqueErrors()
        {
            var newErrorList = new ErrorList();
            foreach (ErrorMessage err in this)
            {
                // Contains uses reference equality, because ErrorMessage does not override Equals.
                // The real filtering is done by AddUniqueErrorMsg, which keeps the first message
                // for each parameter and text pair and preserves their order.
                if (!newErrorList.Contains(err))
                {
                    newErrorList.AddUniqueErrorMsg(err);
                }
            }
            return newErrorList;
        }

        public string Debug()
        {
            if (this.Count==0)
            {
                return string.Empty;
            }
            StringBuilder str= new StringBuilder();
            str.AppendLine();
            foreach (ErrorMessage msg in this)
            {
                str.Append(Debug(msg)).AppendLine();
            }
            return str.ToString();
        }

        public static string Debug(ErrorMessage error)
        {
            // Parameter and text are separated by a tab.
            return $"{error.Parameter}\t{error.ErrorStr}";
        }

        public string ForReportingError()
        {
            if (Count == 0)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            var errorReportStrings = new List<string>();
            foreach (ErrorMessage msg in this)
            {
                //Don't fill up the report with lots of duplicate strings
                if (!errorReportStrings.Contains(msg.ErrorStr))
                {
                    // A blank or whitespace-only ErrorStr falls back to the parameter name.
                    if (string.IsNullOrEmpty(msg.ErrorStr.Trim()))
                    {
                        errorReportStrings.Add(msg.Parameter);
                    }
                    else
                    {
                        // Error-level messages are prefixed with their parameter, e.g. "Depth -
                        // too large"; warnings and other levels show the text alone.
                        if (msg.ErrorLevel == ErrorLevel.Error)
                        {
                            errorReportStrings.Add($"{msg.Parameter} - {msg.ErrorStr}");
                        }
                        else
                        {
                            errorReportStrings.Add($"{msg.ErrorStr}");
                        }
                    }
                }
            }
            foreach (string errStr in errorReportStrings)
            {
                // Each string is appended as literal text, so braces in a message are kept as
                // they are.
                sb.Append(errStr).AppendLine();
            }
            return sb.ToString();
        }

        public string ForReporting()
        {
            if (Count == 0)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            var errorReportStrings = new List<string>();
            foreach (ErrorMessage msg in this)
            {
                //Don't fill up the report with lots of duplicate strings
                if (!errorReportStrings.Contains(msg.ErrorStr))
                {
                    if (string.IsNullOrEmpty(msg.ErrorStr.Trim()))
                    {
                        errorReportStrings.Add(msg.Parameter);
                    }
                    else
                    {
                        // Unlike ForReportingError, the parameter is never prefixed when there is
                        // text.
                        errorReportStrings.Add(msg.ErrorStr);
                    }
                }
            }
            foreach (string errStr in errorReportStrings)
            {
                sb.Append(errStr).AppendLine();
            }
            return sb.ToString();
        }
        public string DebugWarning()
        {
            if (this.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder str = new StringBuilder();
            str.AppendLine();
            foreach (ErrorMessage msg in this)
            {
                // Same "parameter - text" layout as ForReportingError, but for every message
                // whatever its level and without removing repeats.
                str.AppendFormat("{0} - {1}",msg.Parameter,msg.ErrorStr).AppendLine();
            }
            return str.ToString();
        }
        public void Debug(ILog _logger)
        {
            if (Count == 0)
            {
                return;
            }
            StringBuilder str = new StringBuilder();
            str.AppendLine();
            foreach (ErrorMessage msg in this)
            {
                // All messages go to the logger in one Debug call, each tab-separated as
                // parameter, text and level.
                str.AppendFormat("{0}\t{1}\t{2}", msg.Parameter, msg.ErrorStr,msg.ErrorLevel).AppendLine();
            }
            _logger.Debug(str.ToString());
        }
    }
}
