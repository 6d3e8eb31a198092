/*
 * Holds a user-supplied table of rows, each a UserDefinedTabularDataPoint read by field name
 * through GetParameter, plus lists of input and output field names. Fields joins the two lists
 * with the inputs first, and ValuesAtRow uses that order to turn one row into a double array. Sort
 * reorders the rows by the input fields, then assigns the result back through TabularDataPoints,
 * whose setter raises the change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeployLX.Licensing.v5;
using DeployLX.Licensing.v5.Model;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Security.Principal;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit {
    [Serializable, XmlRoot("UserDefinedSolutionData")]
    public class UserDefinedSolutionData : DataObject { 


        private List<UserDefinedTabularDataPoint> _TabularDataPoints;
        public List<UserDefinedTabularDataPoint> TabularDataPoints
        {
            get { return _TabularDataPoints; }
            set
            {
                if (_TabularDataPoints == value) return;
                _TabularDataPoints = value;
                OnPropertyChanged("TabularDataPoints");
            }
        }



        /// <summary>
        /// Fields builds a new list on every access, and it is read once for the array size and
        /// twice on each pass. Example: InputFields [x] with OutputFields [y, z] gives three
        /// values, x, y and z of that row. With no fields the result is empty and the rows are
        /// never touched; otherwise a row outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public double[] ValuesAtRow(int row) {
            var a = new double[Fields.Count];
            for (int i = 0; i < Fields.Count; i++) {
                a[i] = _TabularDataPoints[row].GetParameter(Fields[i]);
            }

            return a;
        }

        private List<string> _inputFields;
        public List<string> InputFields
        {
            get { return _inputFields; }
            set
            {
                if (_inputFields == value) return;
                _inputFields = value;
                OnPropertyChanged("InputFields");
            }
        }


        private List<string> _outputFields;
        public List<string> OutputFields
        {
            get { return _outputFields; }
            set
            {
                if (_outputFields == value) return;
                _outputFields = value;
                OnPropertyChanged("OutputFields");
            }
        }

        /// <summary>
        /// Returns a fresh list each time, so adding to it does not change InputFields or
        /// OutputFields; a null list is skipped, and if both are null the result is empty.
        /// </summary>
        public List<string> Fields {
            get {
                List<string> a = new List<string>();
                if (InputFields != null)
                    a.AddRange(InputFields);
                if (OutputFields != null)
                    a.AddRange(OutputFields);
                return a;
            }
        }

        /// <summary>
        /// InputFile is an auto-property and raises no change notification.
        /// </summary>
        public string InputFile { get; set; }

      

        /// <summary>
        /// Sorts rows by input fields in priority order, first field first. Handles one to five
        /// inputs only; any other count, zero included, leaves the rows as they are.
        /// </summary>
        public void Sort() {
            // Starting from the current list reference means that for counts outside one to five
            // the setter sees the same instance and returns early, so no notification fires.
            // InputFields must not be null, since Count is read directly, and rows with equal keys
            // keep their relative order because LINQ ordering is stable.
            List<UserDefinedTabularDataPoint> newList = TabularDataPoints;
            if (InputFields.Count == 1) {
                newList = TabularDataPoints.OrderBy(a=>a.GetParameter(InputFields[0])).ToList();
            } else if (InputFields.Count == 2) {
                newList = TabularDataPoints.OrderBy(a => a.GetParameter(InputFields[0])).ThenBy(a => a.GetParameter(InputFields[1])).ToList();
            }else if (InputFields.Count == 3) {
                newList = TabularDataPoints.OrderBy(a => a.GetParameter(InputFields[0])).ThenBy(a => a.GetParameter(InputFields[1])).ThenBy(a=>a.GetParameter(InputFields[2])).ToList();
            }else if (InputFields.Count == 4) {
                newList = TabularDataPoints.OrderBy(a => a.GetParameter(InputFields[0])).ThenBy(a => a.GetParameter(InputFields[1])).ThenBy(a => a.GetParameter(InputFields[2])).ThenBy(a => a.GetParameter(InputFields[3])).ToList();
            } else if (InputFields.Count == 5) {
                newList = TabularDataPoints.OrderBy(a => a.GetParameter(InputFields[0])).ThenBy(a => a.GetParameter(InputFields[1])).ThenBy(a => a.GetParameter(InputFields[2])).ThenBy(a => a.GetParameter(InputFields[3])).ThenBy(a => a.GetParameter(InputFields[4])).ToList();
            }
            // Assigning a new list instance raises the TabularDataPoints change event, even when
            // the order has not changed.
            TabularDataPoints = newList;
        }
    }

}
