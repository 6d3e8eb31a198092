/*
 * Builds a typed DataSet for the analysis file whose tables, columns and row classes all come from
 * the members declared below, found by reflection. Adding a property is all it takes to add a
 * table or a column. The constructor makes one Table<TRow> for each table property and names it
 * after that property. Each table then makes one column for each property its row class declares,
 * and its row factory makes every row an instance of that class. The accessors find tables and
 * columns by the calling member's name, so a property's name, its table's or column's name and the
 * name looked up are one string and must change together.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VELVETRO.CYVAVIO.cw4
{
    /// <summary>
    /// Typed data set of the Crackwise 4 analysis file, holding the tables and columns that
    /// CW4FileReader reads. Each table's columns are the properties of its row class, named as the
    /// file's elements (a leading underscore stands for a name that is a C# keyword). A string
    /// column with no value reads as null; any other column with no value throws
    /// StrongTypingException, so test those with their Is...Null method first.
    /// </summary>
    public class Crackwise4DataSet : DataSet
    {
        /// <summary>
        /// Tables exist only after this constructor has run. The public table properties never
        /// create a table; they only look one up in Tables. For example, the Flaw property leads to
        /// a Table&lt;FlawRow&gt; named Flaw, created here through Activator.CreateInstance with
        /// the property name as the argument to Table&lt;TRow&gt;(string).
        /// </summary>
        public Crackwise4DataSet()
        {
            // DataSetName and Namespace are the root element name and the XML namespace the
            // DataSet uses in its XML form.
            DataSetName = "Crackwise4DataSet";
            Namespace = "http://tempuri.org/Crackwise4DataSet.xsd";
            // GetProperties also returns properties inherited from DataSet, such as Tables, and
            // would return the table properties of a derived class. The filter keeps only
            // properties whose type is a DataTable and which this class declares, so each table is
            // added once and no other property becomes a table.
            foreach (PropertyInfo p in GetType().GetProperties())
                if (typeof(DataTable).IsAssignableFrom(p.PropertyType) && p.DeclaringType == typeof(Crackwise4DataSet))
                    Tables.Add((DataTable)Activator.CreateInstance(p.PropertyType, p.Name));
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the Flaw getter looks up
        /// Tables["Flaw"], the table the constructor named after that same property. T must be the
        /// row type of that table, or the cast throws InvalidCastException; each getter below
        /// passes its own property's row type.
        /// </summary>
        private Table<T> Tab<T>([CallerMemberName] string name = null) where T : DataRow
        {
            return (Table<T>)Tables[name];
        }

        /// <summary>
        /// Each getter returns the one table object held in Tables, the same one on every call.
        /// Renaming a property renames its table too, because the constructor and Tab both take the
        /// name from the property.
        /// </summary>
        public Table<SolutionRow> Solution { get { return Tab<SolutionRow>(); } }
        public Table<ClassesRow> Classes { get { return Tab<ClassesRow>(); } }
        public Table<FlawRow> Flaw { get { return Tab<FlawRow>(); } }
        public Table<SectionRow> Section { get { return Tab<SectionRow>(); } }
        public Table<User_defined_MkRow> User_defined_Mk { get { return Tab<User_defined_MkRow>(); } }
        public Table<UserDefinedKRow> UserDefinedK { get { return Tab<UserDefinedKRow>(); } }
        public Table<UserDefinedReferenceStressRow> UserDefinedReferenceStress { get { return Tab<UserDefinedReferenceStressRow>(); } }
        public Table<MissalignmentDataRow> MissalignmentData { get { return Tab<MissalignmentDataRow>(); } }
        public Table<PrimaryStressesRow> PrimaryStresses { get { return Tab<PrimaryStressesRow>(); } }
        public Table<SecondaryStressesRow> SecondaryStresses { get { return Tab<SecondaryStressesRow>(); } }
        public Table<ProofStressesRow> ProofStresses { get { return Tab<ProofStressesRow>(); } }
        public Table<TensilePropertiesRow> TensileProperties { get { return Tab<TensilePropertiesRow>(); } }
        public Table<FadRow> Fad { get { return Tab<FadRow>(); } }
        public Table<RambergOsgoodFADRow> RambergOsgoodFAD { get { return Tab<RambergOsgoodFADRow>(); } }
        public Table<MaterialSpecificFADRow> MaterialSpecificFAD { get { return Tab<MaterialSpecificFADRow>(); } }
        public Table<UserDefinedFADRow> UserDefinedFAD { get { return Tab<UserDefinedFADRow>(); } }
        public Table<ToughnessRow> Toughness { get { return Tab<ToughnessRow>(); } }
        public Table<RCurveRow> RCurve { get { return Tab<RCurveRow>(); } }
        public Table<UserDefRCurveRow> UserDefRCurve { get { return Tab<UserDefRCurveRow>(); } }
        public Table<FactorsRow> Factors { get { return Tab<FactorsRow>(); } }
        public Table<CyclicStressesRow> CyclicStresses { get { return Tab<CyclicStressesRow>(); } }
        public Table<StressSpectraRow> StressSpectra { get { return Tab<StressSpectraRow>(); } }
        public Table<ParisScreenConstantsRow> ParisScreenConstants { get { return Tab<ParisScreenConstantsRow>(); } }
        public Table<ParisConstantsRow> ParisConstants { get { return Tab<ParisConstantsRow>(); } }
        public Table<SensitivitySettingsRow> SensitivitySettings { get { return Tab<SensitivitySettingsRow>(); } }
        public Table<CriticalitySettingsRow> CriticalitySettings { get { return Tab<CriticalitySettingsRow>(); } }

        /// <summary>
        /// A table whose rows are TRow, with one column for each property that TRow declares.
        /// </summary>
        public class Table<TRow> : DataTable, IEnumerable where TRow : DataRow
        {
            /// <summary>
            /// Only public instance properties that TRow itself declares become columns.
            /// DeclaredOnly keeps out those inherited from DataRow, such as RowState and ItemArray,
            /// and the Is...Null methods are methods, so they add nothing. A leading underscore is
            /// trimmed, so _yield becomes column yield and _object column object. Names must stay
            /// distinct after the trim, or Columns.Add throws DuplicateNameException. Each column
            /// takes the property's type, which is what lets Get&lt;V&gt; unbox its values as that
            /// type.
            /// </summary>
            public Table(string name) : base(name)
            {
                foreach (PropertyInfo p in typeof(TRow).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    Columns.Add(p.Name.TrimStart('_'), p.PropertyType);
            }

            /// <summary>
            /// DataTable asks this method for the class of its rows. Together with
            /// NewRowFromBuilder below, it makes every row of this table a TRow, so rows can be
            /// cast to the typed class without failing.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // The row constructors are internal, which is why the binding flags include
                // NonPublic. The single DataRowBuilder argument selects the constructor that takes
                // one. A TRow without such a constructor, or an abstract one such as Row, throws
                // here when the first row is made, not when the table is built.
                return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);
            }

            /// <summary>
            /// DataTable is not enumerable on its own, so this lets foreach run over a table
            /// directly. Items come back as object; a loop written as foreach (FlawRow r in
            /// ds.Flaw) casts each one, and the cast holds because every row of the table is a
            /// TRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }
        }

        /// <summary>
        /// Base of every row class. Each typed property calls Get with no argument, and
        /// CallerMemberName supplies the property's own name as the column to read.
        /// </summary>
        public abstract class Row : DataRow
        {
            protected Row(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The column read is the calling property's name with leading underscores trimmed, so
            /// ProofStressesRow._yield reads column yield. A DBNull in a string column returns
            /// null, since default(string) is null. In any other column it throws
            /// StrongTypingException naming the column and table, as an empty tensile in
            /// TensileProperties would. Otherwise the value is unboxed to V, which matches because
            /// the column was typed from the same property.
            /// </summary>
            protected V Get<V>([CallerMemberName] string property = null)
            {
                object value = this[property.TrimStart('_')];
                if (value is DBNull)
                {
                    if (typeof(V) == typeof(string))
                        return default(V);
                    throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", property.TrimStart('_'), Table.TableName), null);
                }
                return (V)value;
            }
        }

        public class SolutionRow : Row
        {
            /// <summary>
            /// NewRowFromBuilder calls this internal constructor with the table's builder; every
            /// row class below is built the same way.
            /// </summary>
            internal SolutionRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// The five string columns read as null when empty. SIUnits and AssesmentLevel throw
            /// instead and have no Is...Null method, so DataRow.IsNull with the column name is the
            /// only way to test them.
            /// </summary>
            public string ProjectTitle { get { return Get<string>(); } }
            public string ProjectNumber { get { return Get<string>(); } }
            public string ProjectLeader { get { return Get<string>(); } }
            public string Comments { get { return Get<string>(); } }
            public string Date { get { return Get<string>(); } }
            public bool SIUnits { get { return Get<bool>(); } }
            public int AssesmentLevel { get { return Get<int>(); } }
        }

        public class ClassesRow : Row
        {
            internal ClassesRow(DataRowBuilder b) : base(b) { }
            public string Solver { get { return Get<string>(); } }
            public string Flaw { get { return Get<string>(); } }
            public string Section { get { return Get<string>(); } }
            public string KSolution { get { return Get<string>(); } }
            public string ReferenceStress { get { return Get<string>(); } }
            public string MKSolution { get { return Get<string>(); } }
            public string SecondaryStress { get { return Get<string>(); } }
            public string Fad { get { return Get<string>(); } }
            public string Toughness { get { return Get<string>(); } }
            public string RCurve { get { return Get<string>(); } }
            public bool BendingRestraint { get { return Get<bool>(); } }
            public bool UseDistinctMkValues { get { return Get<bool>(); } }
            /// <summary>
            /// IsNull takes the column name, which here equals the property name. For a string
            /// column its answer agrees with the getter returning null.
            /// </summary>
            public bool IsMKSolutionNull() { return IsNull("MKSolution"); }
            public bool IsRCurveNull() { return IsNull("RCurve"); }
        }

        /// <summary>
        /// Every column but kCalculationLocation is a double or a bool, so reading an empty one
        /// throws, and none of them has its own null test.
        /// </summary>
        public class FlawRow : Row
        {
            internal FlawRow(DataRowBuilder b) : base(b) { }
            public double length { get { return Get<double>(); } }
            public double height { get { return Get<double>(); } }
            public double ligament { get { return Get<double>(); } }
            public string kCalculationLocation { get { return Get<string>(); } }
            public bool maxParametricAngleSetting { get { return Get<bool>(); } }
        }

        /// <summary>
        /// All five columns are doubles with no Is...Null method; an empty one has to be tested
        /// with the inherited IsNull, for example IsNull("thickness"), before it is read.
        /// </summary>
        public class SectionRow : Row
        {
            internal SectionRow(DataRowBuilder b) : base(b) { }
            public double thickness { get { return Get<double>(); } }
            public double width { get { return Get<double>(); } }
            public double attachmentLength { get { return Get<double>(); } }
            public double radiusOfHole { get { return Get<double>(); } }
            public double weldThroatThickness { get { return Get<double>(); } }
        }

        public class User_defined_MkRow : Row
        {
            internal User_defined_MkRow(DataRowBuilder b) : base(b) { }
            public double xOverB { get { return Get<double>(); } }
            public double Mkm { get { return Get<double>(); } }
            public double Mkb { get { return Get<double>(); } }
            public double Mkm_c { get { return Get<double>(); } }
            public double Mkb_c { get { return Get<double>(); } }
        }

        public class UserDefinedKRow : Row
        {
            internal UserDefinedKRow(DataRowBuilder b) : base(b) { }
            public double KIP { get { return Get<double>(); } }
            public double KIS { get { return Get<double>(); } }
            public string units { get { return Get<string>(); } }
            /// <summary>
            /// Only units has a null test here; KIP and KIS throw if they are read while empty.
            /// </summary>
            public bool IsunitsNull() { return IsNull("units"); }
        }

        public class UserDefinedReferenceStressRow : Row
        {
            internal UserDefinedReferenceStressRow(DataRowBuilder b) : base(b) { }
            public double referenceStress { get { return Get<double>(); } }
        }

        /// <summary>
        /// Pn columns are the parameters and Bn columns the flags of misalignment type Cn.
        /// </summary>
        public class MissalignmentDataRow : Row
        {
            internal MissalignmentDataRow(DataRowBuilder b) : base(b) { }
            public double P1C0 { get { return Get<double>(); } }
            public double P2C0 { get { return Get<double>(); } }
            public double P3C0 { get { return Get<double>(); } }
            public double P4C0 { get { return Get<double>(); } }
            public double P5C0 { get { return Get<double>(); } }
            public double P1C1 { get { return Get<double>(); } }
            public double P2C1 { get { return Get<double>(); } }
            public double P3C1 { get { return Get<double>(); } }
            public double P4C1 { get { return Get<double>(); } }
            public double P1C2 { get { return Get<double>(); } }
            public double P2C2 { get { return Get<double>(); } }
            public double P3C2 { get { return Get<double>(); } }
            public double P4C2 { get { return Get<double>(); } }
            public double P1C3 { get { return Get<double>(); } }
            public double P2C3 { get { return Get<double>(); } }
            public double P3C3 { get { return Get<double>(); } }
            public double P4C3 { get { return Get<double>(); } }
            public double P5C3 { get { return Get<double>(); } }
            public double P1C4 { get { return Get<double>(); } }
            public double P2C4 { get { return Get<double>(); } }
            public double P3C4 { get { return Get<double>(); } }
            public double P4C4 { get { return Get<double>(); } }
            public double P5C4 { get { return Get<double>(); } }
            public double P6C4 { get { return Get<double>(); } }
            public double P1C5 { get { return Get<double>(); } }
            public double P2C5 { get { return Get<double>(); } }
            public double P3C5 { get { return Get<double>(); } }
            public double P4C5 { get { return Get<double>(); } }
            public double P5C5 { get { return Get<double>(); } }
            public double P6C5 { get { return Get<double>(); } }
            public double P7C5 { get { return Get<double>(); } }
            public double P1C6 { get { return Get<double>(); } }
            public double P2C6 { get { return Get<double>(); } }
            public double P3C6 { get { return Get<double>(); } }
            public double P4C6 { get { return Get<double>(); } }
            public double P5C6 { get { return Get<double>(); } }
            public double P1C7 { get { return Get<double>(); } }
            public double P2C7 { get { return Get<double>(); } }
            public double P3C7 { get { return Get<double>(); } }
            public double P4C7 { get { return Get<double>(); } }
            public double P5C7 { get { return Get<double>(); } }
            public double P1C8 { get { return Get<double>(); } }
            public double P2C8 { get { return Get<double>(); } }
            public double P3C8 { get { return Get<double>(); } }
            public double P1C9 { get { return Get<double>(); } }
            public double P2C9 { get { return Get<double>(); } }
            public double P3C9 { get { return Get<double>(); } }
            public double P4C9 { get { return Get<double>(); } }
            public double P5C9 { get { return Get<double>(); } }
            public double P6C9 { get { return Get<double>(); } }
            /// <summary>
            /// The B columns are bool and, like the P columns, throw on read if the file left them
            /// empty.
            /// </summary>
            public bool B1C3 { get { return Get<bool>(); } }
            public bool B1C4 { get { return Get<bool>(); } }
            public bool B2C0 { get { return Get<bool>(); } }
            public bool B2C1 { get { return Get<bool>(); } }
            public bool B2C2 { get { return Get<bool>(); } }
            public bool B2C3 { get { return Get<bool>(); } }
            public bool B2C4 { get { return Get<bool>(); } }
            public bool B2C5 { get { return Get<bool>(); } }
            public bool B2C6 { get { return Get<bool>(); } }
            public bool B2C7 { get { return Get<bool>(); } }
            public bool B2C8 { get { return Get<bool>(); } }
            public bool B2C9 { get { return Get<bool>(); } }
        }

        public class PrimaryStressesRow : Row
        {
            internal PrimaryStressesRow(DataRowBuilder b) : base(b) { }
            public double pmP { get { return Get<double>(); } }
            public double pbP { get { return Get<double>(); } }
            public double pmB { get { return Get<double>(); } }
            public double pbB { get { return Get<double>(); } }
            public double ktm { get { return Get<double>(); } }
            public double ktb { get { return Get<double>(); } }
            public bool weightFunction { get { return Get<bool>(); } }
        }

        public class SecondaryStressesRow : Row
        {
            internal SecondaryStressesRow(DataRowBuilder b) : base(b) { }
            public double qm { get { return Get<double>(); } }
            public double qb { get { return Get<double>(); } }
            public double qtm { get { return Get<double>(); } }
            public double qtb { get { return Get<double>(); } }
            public int orientation { get { return Get<int>(); } }
            public bool PWHTHeatTreatedRange { get { return Get<bool>(); } }
            public bool relaxation { get { return Get<bool>(); } }
            public double appropriateYieldAT { get { return Get<double>(); } }
            public double appropriateYieldRT { get { return Get<double>(); } }
            public double appropriateUTSAT { get { return Get<double>(); } }
            public bool atgtrt { get { return Get<bool>(); } }
            public bool atltrt { get { return Get<bool>(); } }
            public bool prooftest { get { return Get<bool>(); } }
        }

        public class ProofStressesRow : Row
        {
            internal ProofStressesRow(DataRowBuilder b) : base(b) { }
            public double PmP { get { return Get<double>(); } }
            public double PbP { get { return Get<double>(); } }
            public double appropriateYieldAT { get { return Get<double>(); } }
            /// <summary>
            /// Reads column yield. A test for an empty value is IsNull("yield"); IsNull("_yield")
            /// names no column and throws.
            /// </summary>
            public double _yield { get { return Get<double>(); } }
            public double tensile { get { return Get<double>(); } }
        }

        public class TensilePropertiesRow : Row
        {
            internal TensilePropertiesRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// assessmentLevel is an int and every other column a double or a bool, so no column of
            /// this table reads as null.
            /// </summary>
            public int assessmentLevel { get { return Get<int>(); } }
            public double yieldAssessmentTemperature { get { return Get<double>(); } }
            public double upperYieldAssessmentTemperature { get { return Get<double>(); } }
            public double tensile { get { return Get<double>(); } }
            public double youngsModulus { get { return Get<double>(); } }
            public double poissonsRatio { get { return Get<double>(); } }
            public bool YieldDiscontinuity { get { return Get<bool>(); } }
            public bool engStressStrain { get { return Get<bool>(); } }
            public double cutoff { get { return Get<double>(); } }
            public double refMultiplier { get { return Get<double>(); } }
        }

        public class FadRow : Row
        {
            internal FadRow(DataRowBuilder b) : base(b) { }
            public double points { get { return Get<double>(); } }
            public double UserDefinedCutoff { get { return Get<double>(); } }
            /// <summary>
            /// This is the only null test in the set that guards a non-string column.
            /// UserDefinedCutoff is a double, so its getter throws rather than returning null.
            /// </summary>
            public bool IsUserDefinedCutoffNull() { return IsNull("UserDefinedCutoff"); }
        }

        public class RambergOsgoodFADRow : Row
        {
            internal RambergOsgoodFADRow(DataRowBuilder b) : base(b) { }
            public double constant { get { return Get<double>(); } }
            public double exponent { get { return Get<double>(); } }
            public double ReferenceStrain { get { return Get<double>(); } }
        }

        public class MaterialSpecificFADRow : Row
        {
            internal MaterialSpecificFADRow(DataRowBuilder b) : base(b) { }
            public double stress { get { return Get<double>(); } }
            public double strain { get { return Get<double>(); } }
        }

        public class UserDefinedFADRow : Row
        {
            internal UserDefinedFADRow(DataRowBuilder b) : base(b) { }
            public double x { get { return Get<double>(); } }
            public double y { get { return Get<double>(); } }
        }

        /// <summary>
        /// units reads as null when empty even though this row has no Is...Null method; toughness
        /// throws.
        /// </summary>
        public class ToughnessRow : Row
        {
            internal ToughnessRow(DataRowBuilder b) : base(b) { }
            public double toughness { get { return Get<double>(); } }
            public string units { get { return Get<string>(); } }
        }

        public class RCurveRow : Row
        {
            internal RCurveRow(DataRowBuilder b) : base(b) { }
            public double minimumTearing { get { return Get<double>(); } }
            public double maximumTearing { get { return Get<double>(); } }
            public double tearingIncrements { get { return Get<double>(); } }
            public string tearingDirection { get { return Get<string>(); } }
            public double P1 { get { return Get<double>(); } }
            public double P2 { get { return Get<double>(); } }
            public double P3 { get { return Get<double>(); } }
            /// <summary>
            /// This gives the same answer as tearingDirection == null. The P1 to P3 and tearing
            /// columns are doubles and throw when empty.
            /// </summary>
            public bool IstearingDirectionNull() { return IsNull("tearingDirection"); }
        }

        public class UserDefRCurveRow : Row
        {
            internal UserDefRCurveRow(DataRowBuilder b) : base(b) { }
            public double tearing { get { return Get<double>(); } }
            public double toughness { get { return Get<double>(); } }
        }

        public class FactorsRow : Row
        {
            internal FactorsRow(DataRowBuilder b) : base(b) { }
            public double pSFa { get { return Get<double>(); } }
            public double pSFd { get { return Get<double>(); } }
            public double pSFs { get { return Get<double>(); } }
            public double pSFt { get { return Get<double>(); } }
            public double pSFy { get { return Get<double>(); } }
            public double COVTough { get { return Get<double>(); } }
            public double COVStress { get { return Get<double>(); } }
            public double COVFlaw { get { return Get<double>(); } }
            public double COVYield { get { return Get<double>(); } }
            /// <summary>
            /// The three psf strings read as null when empty; the nine doubles before them throw.
            /// </summary>
            public string psfFailureCons { get { return Get<string>(); } }
            public string psfComponent { get { return Get<string>(); } }
            public string psfType { get { return Get<string>(); } }
        }

        /// <summary>
        /// blocks and Increments are doubles, so a count stored here is read as a double, not an
        /// int.
        /// </summary>
        public class CyclicStressesRow : Row
        {
            internal CyclicStressesRow(DataRowBuilder b) : base(b) { }
            public double blocks { get { return Get<double>(); } }
            public double Increments { get { return Get<double>(); } }
            public double ktm { get { return Get<double>(); } }
            public double ktb { get { return Get<double>(); } }
        }

        public class StressSpectraRow : Row
        {
            internal StressSpectraRow(DataRowBuilder b) : base(b) { }
            public double cycles { get { return Get<double>(); } }
            public double dPmP { get { return Get<double>(); } }
            public double dPbP { get { return Get<double>(); } }
        }

        public class ParisScreenConstantsRow : Row
        {
            internal ParisScreenConstantsRow(DataRowBuilder b) : base(b) { }
            public string DataSource { get { return Get<string>(); } }
            public double StressRatioVal { get { return Get<double>(); } }
            public string Reliability { get { return Get<string>(); } }
            public string Environment { get { return Get<string>(); } }
            public string MaterialType { get { return Get<string>(); } }
            public string MarineEnvInfo { get { return Get<string>(); } }
            public double E20C { get { return Get<double>(); } }
            public double EElevT { get { return Get<double>(); } }
            public double EMaterial { get { return Get<double>(); } }
            /// <summary>
            /// The five tests mirror the five string getters. StressRatioVal and the three E
            /// columns have no test and throw when empty.
            /// </summary>
            public bool IsDataSourceNull() { return IsNull("DataSource"); }
            public bool IsReliabilityNull() { return IsNull("Reliability"); }
            public bool IsEnvironmentNull() { return IsNull("Environment"); }
            public bool IsMaterialTypeNull() { return IsNull("MaterialType"); }
            public bool IsMarineEnvInfoNull() { return IsNull("MarineEnvInfo"); }
        }

        public class ParisConstantsRow : Row
        {
            internal ParisConstantsRow(DataRowBuilder b) : base(b) { }
            public double dk { get { return Get<double>(); } }
            public double m { get { return Get<double>(); } }
            public double A { get { return Get<double>(); } }
        }

        /// <summary>
        /// increments is an int, so an empty value throws on read, as minimum and maximum do.
        /// </summary>
        public class SensitivitySettingsRow : Row
        {
            internal SensitivitySettingsRow(DataRowBuilder b) : base(b) { }
            public string _object { get { return Get<string>(); } }
            public string variable { get { return Get<string>(); } }
            public double minimum { get { return Get<double>(); } }
            public double maximum { get { return Get<double>(); } }
            public int increments { get { return Get<int>(); } }
            /// <summary>
            /// IsNull is given the trimmed column name object. Passing "_object" would throw
            /// ArgumentException, because no column has that name.
            /// </summary>
            public bool Is_objectNull() { return IsNull("object"); }
            public bool IsvariableNull() { return IsNull("variable"); }
        }

        /// <summary>
        /// Same columns as SensitivitySettings but with stepsize in place of maximum; the
        /// trimmed-name rule holds the same way for Is_objectNull.
        /// </summary>
        public class CriticalitySettingsRow : Row
        {
            internal CriticalitySettingsRow(DataRowBuilder b) : base(b) { }
            public string _object { get { return Get<string>(); } }
            public string variable { get { return Get<string>(); } }
            public double minimum { get { return Get<double>(); } }
            public double stepsize { get { return Get<double>(); } }
            public int increments { get { return Get<int>(); } }
            public bool Is_objectNull() { return IsNull("object"); }
            public bool IsvariableNull() { return IsNull("variable"); }
        }
    }
}
