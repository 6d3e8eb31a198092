/*
 * Serves capability tables for non-destructive test methods, one row per method. Each row gives
 * the detectable and sizeable flaw sizes, the sizing accuracies and a note reference, for
 * sub-surface, back-surface and accessible-surface flaws. The same tables exist twice:
 * string-keyed lists read by GetResultString and GetTableDescriptor, and enum-keyed arrays built
 * by InitalizeCollections for GetResultStrings, which also hold the column headers under the
 * TableDescriptor key. MethodVisible uses the material, flaw type and wall thickness from the
 * toolkit data to decide which methods are offered. Only the constructor that takes toolkit data
 * fills the enum tables and _tkData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class BS7910AnnexT
    {
        /// <summary>
        /// Records failed lookups in GetResultStrings, which then returns null instead of throwing.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger("BS7910AnnexT");

        private readonly BS7910AnnexTToolkitData _tkData;

        /// <summary>
        /// Each list is one table row in the column order of the matching TableDescriptor entry;
        /// sub-surface rows have six cells because they add the ligament sizing accuracy Δp.
        /// </summary>
        private Dictionary<string, List<string>> SubSurfaceResult = new Dictionary<string, List<string>>() {
            { "ConventionalUT",         new List<string>(){ "3mm x 15mm",          "3mm x 7mm",    "±10mm",    "4mm undersizing, 1mm oversizing",  "±3mm"  ,       "See T.7.2"}},
            { "FocusedPhasedArray",     new List<string>(){ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",                           "±1.5mm",       "See T.7.3"}},
            { "ZonalAUT",               new List<string>(){ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",                           "±1.5mm",       "See T.7.4"}},
            { "TOFD",                   new List<string>(){ "2 x 10mm",            "2 x 7mm",      "±7mm",     "±1.5mm",                           "±1mm",         "See T.7.5"}},
            { "RT",                     new List<string>(){ "1.2mm Ø pore",        "NA",           "±2mm",     "NA",                               "NA",           "See T.7.6"}}
        };
        /// <summary>
        /// Five cells per row; only the ultrasonic methods and RT have rows, so a surface method
        /// such as MPI has no back-surface entry.
        /// </summary>
        private Dictionary<string, List<string>> BackSurfaceResult = new Dictionary<string, List<string>>() {
            { "ConventionalUT",         new List<string>(){ "3mm x 15mm",          "3mm x 7mm",    "±10mm",    "±3mm",     "See T.7.2"}},
            { "FocusedPhasedArray",     new List<string>(){ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",   "See T.7.3"}},
            { "ZonalAUT",               new List<string>(){ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",   "See T.7.4"}},
            { "TOFD",                   new List<string>(){ "2mm x 10mm",          "2mm x 7mm",    "±7mm",     "±1.5mm",   "See T.7.5"}},
            { "RT",                     new List<string>(){ "1.2mm Ø pore",        "NA",           "±2mm",     "NA",       "See T.7.6"}}
        };
        /// <summary>
        /// The only string table with MPI, PT, ET and ACFM rows; ACFM's sizing cells hold wording
        /// rather than a size.
        /// </summary>
        private Dictionary<string, List<string>> AccessibleResult = new Dictionary<string, List<string>>() {
            { "ConventionalUT",         new List<string>(){ "3mm x 15mm",          "3mm x 7mm",    "±10mm",    "±3mm",             "See T.7.2"}},
            { "FocusedPhasedArray",     new List<string>(){ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",           "See T.7.3"}},
            { "ZonalAUT",               new List<string>(){ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",           "See T.7.4"}},
            { "TOFD",                   new List<string>(){ "5mm x 10mm",          "5mm x 10mm",   "±7mm",     "±1mm",             "See T.7.5"}},
            { "RT",                     new List<string>(){ "1.2mm Ø pore",        "NA",           "±2mm",     "NA",               "See T.7.6"}},
            { "MPIMachined",            new List<string>() { "1.5mm x 5mm",        "NA",           "±2mm",     "NA",               "See T.7.7"}},
            { "MPIAsWeldedLocalDressing", new List<string>() { "2mm x 10mm",       "NA",           "±5mm",     "NA",               "See T.7.7" } },
            { "MPIAsWeldedPoorProfile", new List<string>() { "4mm x 20mm",         "NA",           "±10mm",    "NA",               "See T.7.7"}},
            { "PTCasting",              new List<string>(){ "1.5mm x 5mm",     "NA",                   "±5mm",     "NA",               "See T.7.8" }},
            { "PTMachined",             new List<string>(){ "1mm x 5mm",           "NA",           "±5mm",     "NA",               "See T.7.8"}},
            { "PTAsWelded",             new List<string>(){ "4mm x 20mm",          "NA",           "±5mm",     "NA",               "See T.7.8"}},
            { "ET",                     new List<string>(){ "3mm x 15mm",          "NA",           "±5mm",     "NA",               "See T.7.9"}},
            { "ACFM",                   new List<string>(){ "2mm x 15mm",          "Equal to effective size of the sensitive area of the probe", "±5mm", "5mm oversizing, 1mm undersizing",  "See T.7.10"}}
        };

        /// <summary>
        /// Headers keyed by the location names GetTableDescriptor accepts; each list lines up cell
        /// for cell with the rows of the matching result table.
        /// </summary>
        private Dictionary<string, List<string>> TableDescriptor = new Dictionary<string, List<string>>() {
            { "SubSurface",             new List<String>(){ "Minimum size that can be reliably detected, 2a x 2c",
                                                           "Minimum size that can be reliably sized, 2a x 2c",
                                                           "Length sizing accuracy, Δ2c",
                                                           "Through-thickness sizing accuracy, Δ2a",
                                                           "Ligament sizing accuracy, Δp",
                                                           "Notes"}},
            { "BackSurface",            new List<String>(){ "Minimum size that can be reliably detected, a x 2c",
                                                           "Minimum size that can be reliably sized, a x 2c",
                                                           "Length sizing accuracy, Δ2c",
                                                           "Through-thickness sizing accuracy, Δa",
                                                           "Notes"}},
            { "AccessibleSurface",      new List<String>(){ "Minimum size that can be reliably detected, a x 2c",
                                                           "Minimum size that can be reliably sized, a x 2c",
                                                           "Length sizing accuracy, Δ2c",
                                                           "Through-thickness sizing accuracy, Δa",
                                                           "Notes"}}
        };

        /// <summary>
        /// Keeps the toolkit data for MethodVisible and fills the enum-keyed tables used by
        /// GetResultStrings.
        /// </summary>
        public BS7910AnnexT(BS7910AnnexTToolkitData tkData)
        {
            _tkData = tkData;
            InitalizeCollections();
        }

        /// <summary>
        /// Enum-keyed copies of the string tables; the TableDescriptor enum value stores the
        /// headers inside each table, so headers come back through the same lookup as the rows.
        /// </summary>
        Dictionary<AnnexTNDTMethod, string[]> subSurfaceResults;
        Dictionary<AnnexTNDTMethod, string[]> backSurfaceResults;
        Dictionary<AnnexTNDTMethod, string[]> accessibleSurfaceResults;
        /// <summary>
        /// Builds the three enum tables afresh on each call; their cell text repeats the
        /// string-keyed tables, so a changed value has to be edited in both places to keep the two
        /// lookups in agreement.
        /// </summary>
        private void InitalizeCollections()
        {
            // Same six columns as SubSurfaceResult, the last header row being the descriptors for
            // those columns.
            subSurfaceResults = new Dictionary<AnnexTNDTMethod, string[]> {
                { AnnexTNDTMethod.ConventionalUT,         new string[]{ "3mm x 15mm",          "3mm x 7mm",    "±10mm",    "4mm undersizing, 1mm oversizing",  "±3mm"  ,       "See T.7.2"}},
                { AnnexTNDTMethod.FocussedPhasedArray,     new string[]{ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",                           "±1.5mm",       "See T.7.3"}},
                { AnnexTNDTMethod.ZonalAUT,               new string[]{ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",                           "±1.5mm",       "See T.7.4"}},
                { AnnexTNDTMethod.TOFD,                   new string[]{ "2 x 10mm",            "2 x 7mm",      "±7mm",     "±1.5mm",                           "±1mm",         "See T.7.5"}},
                { AnnexTNDTMethod.RT,                     new string[]{ "1.2mm Ø pore",        "NA",           "±2mm",     "NA",                               "NA",           "See T.7.6"}},
                { AnnexTNDTMethod.TableDescriptor,        new String[]{ "Minimum size that can be reliably detected, 2a x 2c",
                                                           "Minimum size that can be reliably sized, 2a x 2c",
                                                           "Length sizing accuracy, Δ2c",
                                                           "Through-thickness sizing accuracy, Δ2a",
                                                           "Ligament sizing accuracy, Δp",
                                                           "Notes"}}
            };

            backSurfaceResults = new Dictionary<AnnexTNDTMethod, string[]> {
                { AnnexTNDTMethod.ConventionalUT,         new string[]{ "3mm x 15mm",          "3mm x 7mm",    "±10mm",    "±3mm",     "See T.7.2"}},
                { AnnexTNDTMethod.FocussedPhasedArray,     new string[]{ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",   "See T.7.3"}},
                { AnnexTNDTMethod.ZonalAUT,               new string[]{ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",   "See T.7.4"}},
                { AnnexTNDTMethod.TOFD,                   new string[]{ "2mm x 10mm",          "2mm x 7mm",    "±7mm",     "±1.5mm",   "See T.7.5"}},
                { AnnexTNDTMethod.RT,                     new string[]{ "1.2mm Ø pore",        "NA",           "±2mm",     "NA",       "See T.7.6"}},
                { AnnexTNDTMethod.TableDescriptor,        new String[]{ "Minimum size that can be reliably detected, a x 2c",
                                                           "Minimum size that can be reliably sized, a x 2c",
                                                           "Length sizing accuracy, Δ2c",
                                                           "Through-thickness sizing accuracy, Δa",
                                                           "Notes"}}
            };

            // Adds the surface-only methods; asking for one of them under another flaw type finds
            // no key.
            accessibleSurfaceResults = new Dictionary<AnnexTNDTMethod, string[]> {
                { AnnexTNDTMethod.ConventionalUT,         new string[]{ "3mm x 15mm",          "3mm x 7mm",    "±10mm",    "±3mm",             "See T.7.2"}},
                { AnnexTNDTMethod.FocussedPhasedArray,     new string[]{ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",           "See T.7.3"}},
                { AnnexTNDTMethod.ZonalAUT,               new string[]{ "1.5mm x 10mm",        "2mm x 7mm",    "±7mm",     "±1.5mm",           "See T.7.4"}},
                { AnnexTNDTMethod.TOFD,                   new string[]{ "5mm x 10mm",          "5mm x 10mm",   "±7mm",     "±1mm",             "See T.7.5"}},
                { AnnexTNDTMethod.RT,                     new string[]{ "1.2mm Ø pore",        "NA",           "±2mm",     "NA",               "See T.7.6"}},
                { AnnexTNDTMethod.MPI_Machined,            new string[]{ "1.5mm x 5mm",        "NA",           "±2mm",     "NA",               "See T.7.7"}},
                { AnnexTNDTMethod.MPI_AsWelded_LocalDressing, new string[] { "2mm x 10mm",       "NA",           "±5mm",     "NA",               "See T.7.7" } },
                { AnnexTNDTMethod.MPI_AsWelded_PoorProfile, new string[] { "4mm x 20mm",         "NA",           "±10mm",    "NA",               "See T.7.7"}},
                { AnnexTNDTMethod.PT_Casting,              new string[]{ "1.5mm x 5mm",     "NA",                  "±5mm",     "NA",               "See T.7.8" }},
                { AnnexTNDTMethod.PT_Machined,             new string[]{ "1mm x 5mm",           "NA",           "±5mm",     "NA",               "See T.7.8"}},
                { AnnexTNDTMethod.PT_AsWelded,             new string[]{ "4mm x 20mm",          "NA",           "±5mm",     "NA",               "See T.7.8"}},
                { AnnexTNDTMethod.ET,                     new string[]{ "3mm x 15mm",          "NA",           "±5mm",     "NA",               "See T.7.9"}},
                { AnnexTNDTMethod.ACFM,                   new string[]{ "2mm x 15mm",          "Equal to effective size of the sensitive area of the probe", "±5mm", "5mm oversizing, 1mm undersizing",  "See T.7.10"}},
                { AnnexTNDTMethod.TableDescriptor,        new String[]{ "Minimum size that can be reliably detected, a x 2c",
                                                           "Minimum size that can be reliably sized, a x 2c",
                                                           "Length sizing accuracy, Δ2c",
                                                           "Through-thickness sizing accuracy, Δa",
                                                           "Notes"}}
            };
        }

        /// <summary>
        /// Picks the table by flaw type, then returns the array for the method. A method missing
        /// from that table, such as MPI_Machined for a sub-surface flaw, throws
        /// KeyNotFoundException, which is logged and turned into null; a flaw type outside the
        /// three also gives null. The stored array itself is returned, so a caller that edits it
        /// changes later lookups.
        /// </summary>
        public string[] GetResultStrings(AnnexTFlawType flaw, AnnexTNDTMethod method)
        {
            try
            {
                if (flaw == AnnexTFlawType.SubSurface)
                {
                    return subSurfaceResults[method];
                }
                else if (flaw == AnnexTFlawType.BackSurface)
                {
                    return backSurfaceResults[method];
                }
                else if (flaw == AnnexTFlawType.AccessibleSurface)
                {
                    return accessibleSurfaceResults[method];
                }
            }
            catch (Exception ex) { _logger.Error(ex); }
            return null;
        }

        /*
         *  Public member to return the results from the T7 tables
         *  Times when table should be used:
         *                Flaw through
         *                Material
         *                Wall thickness
         */
        public List<string> GetResultString(string defectLocation, string method)
        {
            // Any location other than exactly "SubSurface" or "BackSurface" is served from the
            // accessible table. An unknown method name throws KeyNotFoundException, which is not
            // caught here, and a null location throws when Equals is called on it.
            if (defectLocation.Equals("SubSurface"))
            {
                return SubSurfaceResult[method];
            }
            else if (defectLocation.Equals("BackSurface"))
            {
                return BackSurfaceResult[method];
            }
            else
            {
                return AccessibleResult[method];
            }
        }

        /*
         *  Public member to return the descriptors for ease of use.
         */
        public List<string> GetTableDescriptor(string defectLocation)
        {
            // Accepts only "SubSurface", "BackSurface" and "AccessibleSurface"; any other key
            // throws KeyNotFoundException, even one that GetResultString would route to the
            // accessible table.
            return TableDescriptor[defectLocation];
        }

        /// <summary>
        /// Decides whether a method is offered for the current material, flaw type and wall
        /// thickness; any combination not matched below falls through to false.
        /// </summary>
        public bool MethodVisible(AnnexTNDTMethod method)
        {
            switch (_tkData.Material)
            {
                case AnnexTMaterial.FineGrainedSteels:
                    switch (_tkData.FlawType)
                    {
                        case AnnexTFlawType.SubSurface:
                        case AnnexTFlawType.BackSurface:
                            switch (_tkData.WallThickness)
                            {
                                // For sub- and back-surface flaws in the limited range only the
                                // ultrasonic methods and RT are shown; with unlimited thickness
                                // none are.
                                case AnnexTWallThickness.limited_10to25mm: return (method == AnnexTNDTMethod.ConventionalUT || method == AnnexTNDTMethod.FocussedPhasedArray || method == AnnexTNDTMethod.ZonalAUT || method == AnnexTNDTMethod.RT || method == AnnexTNDTMethod.TOFD);
                                case AnnexTWallThickness.unlimited: return false;
                            }
                            break;
                        case AnnexTFlawType.AccessibleSurface:
                            switch (_tkData.WallThickness)
                            {
                                // Accessible-surface flaws in the limited range show every method;
                                // with unlimited thickness the ultrasonic methods and RT are
                                // hidden and the surface methods remain.
                                case AnnexTWallThickness.limited_10to25mm: return true;
                                case AnnexTWallThickness.unlimited: return method != AnnexTNDTMethod.ConventionalUT && method != AnnexTNDTMethod.FocussedPhasedArray && method != AnnexTNDTMethod.ZonalAUT && method != AnnexTNDTMethod.RT && method != AnnexTNDTMethod.TOFD;
                            }
                            break;
                    }
                    break;
                case AnnexTMaterial.AusteniticSteels:
                    // Austenitic steels show RT alone, and only in the limited thickness range.
                    return method == AnnexTNDTMethod.RT && _tkData.WallThickness == AnnexTWallThickness.limited_10to25mm;
                case AnnexTMaterial.AluminiumAlloys:
                    // This branch runs when WallThickness holds the enum default, so it can return
                    // true only for RT and only if that default is limited_10to25mm; every other
                    // thickness shows just the three PT methods.
                    if (_tkData.WallThickness == default(AnnexTWallThickness))
                    {
                        return method == AnnexTNDTMethod.RT && _tkData.WallThickness == AnnexTWallThickness.limited_10to25mm;
                    }
                    else
                    {
                        return method == AnnexTNDTMethod.PT_AsWelded || method == AnnexTNDTMethod.PT_Casting || method == AnnexTNDTMethod.PT_Machined;
                    }
                case AnnexTMaterial.OtherMetallicAlloys:
                    // True only for RT, and only when WallThickness equals both the enum default
                    // and limited_10to25mm, that is when those two are the same value.
                    return _tkData.WallThickness == default(AnnexTWallThickness) && method == AnnexTNDTMethod.RT && _tkData.WallThickness == AnnexTWallThickness.limited_10to25mm;
            }
            // Reached for an unmatched material, or when the inner switches break out on a wall
            // thickness other than the two handled.
            return false;
        }
        /// <summary>
        /// Leaves _tkData and the enum tables null: GetResultStrings then logs and returns null,
        /// and MethodVisible throws on _tkData. The string-keyed methods still work, since their
        /// tables are field initialisers.
        /// </summary>
        public BS7910AnnexT()
        {
        }
    }
}
