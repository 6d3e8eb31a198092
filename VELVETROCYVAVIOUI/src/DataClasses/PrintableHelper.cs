/*
 * Builds the rows of printable report tables as arrays of PrintableCell. Each cell carries its
 * row, column index, section name, text, a width fraction and a Renderer. The two-, three- and
 * four-column helpers format doubles with NUMBERFORMAT and join units with a space. The table
 * helpers spread widths evenly unless widths are given, and several overloads turn controls or
 * grid columns into strings before passing them on. The class also reads enum descriptions and the
 * text of the chosen radio button or visible label, and edits the static
 * AssessmentCase.ReportOptions flags, where a set bit marks an excluded section, saving them to
 * user settings through PersistReportOptions.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;


namespace VELVETRO.CYVAVIO.UI.DataClasses
{
    public static class PrintableHelper
    {
        /// <summary>
        /// G5 keeps five significant digits: 3.14159265 prints as 3.1416 and 123456.7 prints as
        /// 1.2346E+05.
        /// </summary>
        public const string NUMBERFORMAT = "G5";


        public static PrintableCell[] AddCouplet(int row, string sectionName, string label, string cellVal)
        {
            // The label column takes half the width.
            return AddCouplet(row, sectionName, label, cellVal, .5F);
        }

        /// <summary>
        /// Same two-cell layout as AddCouplet, but the value cell uses the RTF renderer, so cellVal
        /// is passed on as rich text; the value cell is given width 0.
        /// </summary>
        public static PrintableCell[] AddRTFCouplet(int row, string sectionName, string label, string cellVal)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, .5F, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, cellVal, 0, Renderer.RTF)};
        }

        /// <summary>
        /// Only the label column's width is chosen; the value cell is always given 0.
        /// </summary>
        public static PrintableCell[] AddCouplet(int row, string sectionName, string label, string cellVal, float widthCol1)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, widthCol1, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, cellVal, 0, Renderer.Label)};
        }

        /// <summary>
        /// cellVal is formatted with G5 before it becomes text, so 2.0/3 shows as 0.66667.
        /// </summary>
        public static PrintableCell[] AddCouplet(int row, string sectionName, string label, double cellVal, float widthCol1)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, widthCol1, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, string.Format("{0}", cellVal.ToString(NUMBERFORMAT)), 0, Renderer.Label)};
        }

        /// <summary>
        /// Units are added after a space and the result is trimmed, so 2.5 with empty units gives
        /// 2.5 with no trailing space; the value cell uses the Number renderer.
        /// </summary>
        public static PrintableCell[] AddTriplet(int row, string sectionName, string label, double cellVal, string units)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, .5f, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, string.Format("{0} {1}", cellVal.ToString(NUMBERFORMAT), units).Trim(), 0, Renderer.Number)};
        }

        /// <summary>
        /// Puts four cells on one row as two label-value pairs with widths .2, .25, .2 and .25. The
        /// three overloads differ only in which values arrive as strings, and string values are
        /// used as given without G5 formatting.
        /// </summary>
        public static PrintableCell[] AddHexlet(int row, string sectionName, string label, string cellVal, string units, string label2, double cellVal2, string units2)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, .2F, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, string.Format("{0} {1}", cellVal, units).Trim(), .25f, Renderer.Number),
                    new PrintableCell(row, 2, sectionName, label2, .2F, Renderer.Label),
                    new PrintableCell(row, 3, sectionName, string.Format("{0} {1}", cellVal2.ToString(NUMBERFORMAT), units2).Trim(), .25f, Renderer.Number)};
        }

        public static PrintableCell[] AddHexlet(int row, string sectionName, string label, double cellVal, string units, string label2, double cellVal2, string units2)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, .2F, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, string.Format("{0} {1}", cellVal.ToString(NUMBERFORMAT), units).Trim(), .25f, Renderer.Number),
                    new PrintableCell(row, 2, sectionName, label2, .2F, Renderer.Label),
                    new PrintableCell(row, 3, sectionName, string.Format("{0} {1}", cellVal2.ToString(NUMBERFORMAT), units2).Trim(), .25f, Renderer.Number)};
        }

        public static PrintableCell[] AddHexlet(int row, string sectionName, string label, double cellVal, string units, string label2, string cellVal2, string units2)
        {
            return new PrintableCell[]{
                    new PrintableCell(row, 0, sectionName, label, .2F, Renderer.Label),
                    new PrintableCell(row, 1, sectionName, string.Format("{0} {1}", cellVal.ToString(NUMBERFORMAT), units).Trim(), .25f, Renderer.Number),
                    new PrintableCell(row, 2, sectionName, label2, .2F, Renderer.Label),
                    new PrintableCell(row, 3, sectionName, string.Format("{0} {1}", cellVal2, units2).Trim(), .25f, Renderer.Number)};
        }

        /// <summary>
        /// widths needs at least as many entries as values, or the loop throws
        /// IndexOutOfRangeException; a null value becomes an empty string through the format call
        /// before Trim.
        /// </summary>
        public static PrintableCell[] AddTableHeader(int row, string sectionName, string[] values, float[] widths, Renderer renderer)
        {
            PrintableCell[] cells = new PrintableCell[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                cells[i] = new PrintableCell(row, i, sectionName, string.Format("{0}", values[i]).Trim(), widths[i], renderer);
            }
            return cells;
        }

        /// <summary>
        /// Header text comes from each control's Text, in array order.
        /// </summary>
        public static PrintableCell[] AddTableHeader(int row, string sectionName, Control[] values)
        {
            List<string> strings = new List<string>();
            foreach (var item in values)
            {
                strings.Add(item.Text);
            }
            return AddTableHeader(row, sectionName, strings.ToArray());
        }

        public static PrintableCell[] AddTableHeader(int row, string sectionName, string[] values)
        {
            // Each column gets an equal share, so four headers get 0.25 each; an empty array
            // yields no cells.
            float[] widths = new float[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                widths[i] = 1F / values.Length;
            }
            // Headers built this way use the Number renderer.
            return AddTableHeader(row, sectionName, values, widths, Renderer.Number);
        }

        public static PrintableCell[] AddTableHeader(int row, string sectionName, GridView gv)
        {
            List<string> strings = new List<string>();
            // Only visible columns are taken, in the order of the Columns collection, so hidden
            // grid columns leave no gap.
            foreach (GridColumn item in gv.Columns)
            {
                if (item.Visible) { strings.Add(item.Caption); }
            }
            string[] values = strings.ToArray();
            return AddTableHeader(row, sectionName, values);
        }

        public static PrintableCell[] AddTableRow(int row, string sectionName, double[] values)
        {
            PrintableCell[] cells = new PrintableCell[values.Length];
            // Computed once for all cells; for an empty array the float division gives Infinity
            // without throwing, and no cell uses it.
            float width = 1F / values.Length;
            for (int i = 0; i < values.Length; i++)
            {
                cells[i] = new PrintableCell(row, i, sectionName, string.Format("{0}", values[i].ToString(NUMBERFORMAT)), width, Renderer.Number);
            }
            return cells;
        }

        public static PrintableCell[] AddTableRow(int row, string sectionName, Control[] values)
        {
            List<string> strings = new List<string>();
            foreach (var item in values)
            {
                strings.Add(item.Text);
            }
            return AddTableRow(row, sectionName, strings.ToArray());
        }

        /// <summary>
        /// Unlike AddTableHeader, values are used as given, with no formatting or trimming.
        /// </summary>
        public static PrintableCell[] AddTableRow(int row, string sectionName, string[] values, float[] widths, Renderer renderer)
        {
            PrintableCell[] cells = new PrintableCell[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                cells[i] = new PrintableCell(row, i, sectionName, values[i], widths[i], renderer);
            }
            return cells;
        }

        public static PrintableCell[] AddTableRow(int row, string sectionName, string[] values)
        {
            float[] widths = new float[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                widths[i] = 1F / values.Length;
            }
            return AddTableRow(row, sectionName, values, widths, Renderer.Number);
        }

        /// <summary>
        ///     A generic extension method that aids in reflecting 
        ///     and retrieving the description attribute that is applied to an `Enum` value.
        /// </summary>
        public static string GetDescription<T>(this object enumerationValue) where T : struct
        {
            Type type = enumerationValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
            }

            //Tries to find a DescriptionAttribute for a potential friendly name
            //for the enum
            MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());
            // A combined flags value, whose ToString is like "A, B", or a number with no named
            // member, finds no member and falls through to the plain ToString text.
            if (memberInfo != null && memberInfo.Length > 0)
            {
                // Only the first member's first DescriptionAttribute is used, and inherited
                // attributes are not searched.
                object[] attrs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                {
                    //Pull out the description value
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            //If we have no description attribute, just return the ToString of the enum
            return enumerationValue.ToString();
        }

        public static string GetControlString(params RadioButton[] rbs)
        {
            // Buttons are checked in argument order and the first checked one wins; line breaks
            // are removed so a multi-line caption prints on one line. If none is checked the
            // result is an empty string.
            foreach (RadioButton item in rbs)
            {
                if (item.Checked)
                {
                    return item.Text.Replace(Environment.NewLine, string.Empty);
                }
            }
            return string.Empty;
        }

        public static string GetControlString(params Label[] rbs)
        {
            foreach (var item in rbs)
            {
                // Same rule as the radio-button overload, except that visibility picks the label.
                if (item.Visible)
                {
                    return item.Text.Replace(Environment.NewLine, string.Empty);
                }
            }
            return string.Empty;
        }

        public static void ExcludeSection(ReportOption section)
        {
            // Reads the shared static flags, where a set bit means the section is left out of the
            // report.
            ReportOption opts = AssessmentCase.ReportOptions;
            // kAllReportOptions replaces the current value, so ORing it in sets every bit and
            // excludes all sections.
            if (section == ReportOption.kAllReportOptions)
            {
                opts = section;
            }
            else
            { 
                if (opts.HasFlag(section))
                {
                    // The section is already excluded, so the method returns without writing the
                    // static back.
                    return;
                }
            }
            opts = opts | section;
            AssessmentCase.ReportOptions = opts;
        }

        public static void IncludeSection(ReportOption section)
        {
            ReportOption opts = AssessmentCase.ReportOptions;
            if (section == ReportOption.kAllReportOptions)
            {
                // With kAllReportOptions, the AND with its complement clears every bit and
                // includes all sections.
                opts = section;
            }
            else
            {
                if (!opts.HasFlag(section))
                {
                    // The section is not excluded, so there is nothing to change.
                    return;
                }
            }
            opts = opts & ~section;
            AssessmentCase.ReportOptions = opts;
        }

        public static bool IsSectionDisabled(ReportOption section)
        {
            ReportOption opts = AssessmentCase.ReportOptions;
            // True means the section is excluded; for a section made of several bits, HasFlag
            // needs all of them set.
            return opts.HasFlag(section);
        }

        public static void PersistReportOptions()
        {
            // Upgrade runs before the flag is written, so values it carries over cannot replace
            // the new one; Save stores the user-scoped value and Reload reads it back into memory.
            Properties.Settings.Default.Upgrade();
            Properties.Settings.Default.ReportOptionsFlag = (int)AssessmentCase.ReportOptions;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }
    }
}
