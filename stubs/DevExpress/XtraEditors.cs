// Stand-in for DevExpress.XtraEditors (DevExpress WinForms can't be had here): each editor is
// the WinForms control it resembles, with the members the programs call.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        /// <summary>Background picture of the form.</summary>
        public Image BackgroundImageStore
        {
            get { return BackgroundImage; }
            set { BackgroundImage = value; }
        }

        public ImageLayout BackgroundImageLayoutStore
        {
            get { return BackgroundImageLayout; }
            set { BackgroundImageLayout = value; }
        }
    }

    public class XtraUserControl : UserControl { }

    public class SimpleButton : Button
    {
        public bool AutoWidthInLayoutControl { get; set; }

        /// <summary>The size that fits the caption.</summary>
        public Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }

        public Size CalcBestFit(Graphics g)
        {
            Size text = Size.Ceiling(g.MeasureString(Text, Font));
            return new Size(text.Width + Padding.Horizontal + 16, Math.Max(Height, text.Height + Padding.Vertical + 10));
        }
    }

    /// <summary>Editor settings object (editor.Properties).</summary>
    public class RepositoryItem : ISupportInitialize
    {
        internal event EventHandler Changed;

        public void BeginInit() { }
        public void EndInit() { }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool _readOnly;

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnChanged(); }
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties.Changed += (s, e) => ReadOnly = Properties.ReadOnly;
        }

        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        /// <summary>
        /// In this stub EditValue is only the Text: a value that is set becomes its string, so
        /// setting 5 reads back "5". DevExpress instead keeps the object that was set.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }
    }

    public class LabelControl : Label
    {
        /// <summary>
        /// This stub maps Default and NoBorder to no border and every other style to one
        /// FixedSingle line, so setting Simple reads back Default. DevExpress returns the style
        /// that was set.
        /// </summary>
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
        }

        public RepositoryItem Properties { get; } = new RepositoryItem();

        public object EditValue { get; set; }
    }

    /// <summary>A checked list whose items carry a value, a description and a check state.</summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        public CheckedListBoxControl()
        {
            Items = new CheckedListBoxItemCollection(this);
            CheckOnClick = true;
        }

        public new CheckedListBoxItemCollection Items { get; }

        /// <summary>Kept for the callers; the WinForms list box takes single selection only.</summary>
        public new SelectionMode SelectionMode { get; set; }

        public Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            Items[ice.Index].SetState(ice.NewValue);
            base.OnItemCheck(ice);
        }

        internal ObjectCollection BaseItems => base.Items;
    }

    public class CheckedListBoxItemCollection : System.Collections.ObjectModel.Collection<CheckedListBoxItem>
    {
        private readonly CheckedListBoxControl _owner;

        internal CheckedListBoxItemCollection(CheckedListBoxControl owner)
        {
            _owner = owner;
        }

        public void AddRange(CheckedListBoxItem[] items)
        {
            foreach (var i in items) Add(i);
        }

        protected override void InsertItem(int index, CheckedListBoxItem item)
        {
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.BaseItems.Insert(index, item);
            _owner.SetItemCheckState(index, item.CheckState);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.BaseItems.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.BaseItems.Clear();
        }

        protected override void SetItem(int index, CheckedListBoxItem item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }
    }

    /// <summary>
    /// This stub shows the plain WinForms MessageBox, not the DevExpress-styled dialog that
    /// XtraMessageBox displays.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, Style3D, UltraFlat, HotFlat, Office2003 }

    public class CheckedListBoxItem
    {
        private CheckState _checkState;

        public CheckedListBoxItem(object value) : this(value, null, CheckState.Unchecked) { }

        public CheckedListBoxItem(object value, string description, CheckState checkState)
        {
            Value = value;
            Description = description;
            _checkState = checkState;
        }

        public object Value { get; set; }
        public string Description { get; set; }

        internal CheckedListBoxControl Owner { get; set; }

        public CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                _checkState = value;
                if (Owner != null)
                {
                    Owner.SetItemCheckState(Owner.Items.IndexOf(this), value);
                }
            }
        }

        internal void SetState(CheckState state)
        {
            _checkState = state;
        }

        public override string ToString()
        {
            return Description ?? Convert.ToString(value: Value);
        }
    }

    /// <summary>Arguments of a grid cell edit being validated.</summary>
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}
