/*
 * Base for data objects that track edits: derived setters call OnPropertyChanged, which marks the
 * object dirty and notifies listeners, while validity comes from CheckParameters, which subclasses
 * override to report their errors.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel
{
    /// <summary>
    /// Base of the data classes: raises PropertyChanged and marks the object dirty when a value
    /// changes.
    /// </summary>
    [Serializable]
    public abstract class DataObject : INotifyPropertyChanged, IDataObject
    {
        /// <summary>
        /// The field target keeps the event's delegate, and so its subscribers, out of binary
        /// serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Set before notifying, so handlers already see the object as dirty.
            IsDirty = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual ErrorList CheckParameters()
        {
            return new ErrorList();
        }

        [XmlIgnore]
        public bool IsValid
        {
            // Runs the check on every read; the base returns an empty list, so this is true unless
            // overridden.
            get { return !CheckParameters().HasErrors(); }
        }

        [XmlIgnore]
        public bool IsDirty { get; private set; }

        [XmlIgnore]
        public bool RequiresCalculation
        {
            get { return IsDirty; }
        }
    }
}
