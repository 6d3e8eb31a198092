/*
 * Turns the program's command-line arguments into settings for a batch run of an assessment file.
 * Parse must be called first. It resets the private Options and lets the CommandLine library fill
 * it. It then either shows help and stops, or picks up an input file from a bare argument, turns
 * the paths into full paths and sets the derived Run, Pdf and GoodToGo flags. The public
 * properties read that Options instance, and OutputFilename uses it to name the PDF, falling back
 * to a numbered name beside the input file.
 */
using Common.Logging;
using CommandLine.Text;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommandLine;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;

namespace VELVETRO.CYVAVIO.UI.CommandLineRunner
{
    public class CommandLineOptions
    {
        #region Fields
        /// <summary>
        /// Replaced on each Parse, so the properties reflect the latest call; before any Parse they
        /// read the defaults of a fresh Options.
        /// </summary>
        private Options _options = new Options();
        /// <summary>
        /// Kept so ShowHelpBox can build help text from the same parse that asked for it.
        /// </summary>
        private ParserResult<Options> _parsedResult;
        private readonly ILog _logger = LogManager.GetLogger("CommandLineOptions");
        #endregion Fields

        #region Properties

        public bool Run { get => _options.Run; }
        /// <summary>
        /// True unless --nopdf was given, and also whenever Parse saw an output path: "--nopdf -p
        /// out.pdf" still yields true, because Parse sets Options.Pdf when OutFile is non-empty.
        /// </summary>
        public bool Pdf { get => _options.Pdf || !_options.NoPdf; }
        public bool NoPdf { get => _options.NoPdf; }
        public bool GoodToGo { get => _options.GoodToGo; }
        public string InFile { get => _options.InFile; }
        public string OutFile { get => _options.OutFile; }
        public string TextResultsFile { get => _options.TextResultsFile; }
        private class Options
        {
            [Option('h', "help", HelpText = "Command line options")]
            public bool ShowHelp { get; set; }
            /// <summary>
            /// Run, Pdf and GoodToGo carry no Option attribute, so the parser never sets them; only
            /// Parse assigns them after parsing.
            /// </summary>
            public bool Run { get; set; }
            public bool Pdf { get; set; }
            [Option("nopdf", Required = false, HelpText = "Don't generate a report")]
            public bool NoPdf { get; set; }
            [Option('r', "run", Required = false, HelpText = "run the cwX file specified")]
            public string InFile { get; set; }
            /// <summary>
            /// Because of the default, TextResultsFile is non-empty after a successful parse, so
            /// Parse always turns it into a full path, under the current directory if no folder was
            /// given.
            /// </summary>
            [Option("results", Required = false, Default = "results.txt", HelpText = "text results file (results.txt)")]
            public string TextResultsFile { get; set; }
            [Option('p', "pdf", Required = false, HelpText = "output pdf file")]
            public string OutFile { get; set; }
            public bool GoodToGo { get; set; }
            
            /// <summary>
            /// The library's help builder shows these examples as sample command lines built from
            /// the Options values.
            /// </summary>
            [Usage(ApplicationAlias = "Crackwise.UI")]
            public static IEnumerable<Example> Examples
            {
                get
                {
                    return new List<Example>() {
                    new Example("Run file and generate pdf with basic result appended to text file",new Options { InFile="file.cw6", OutFile="file.pdf", TextResultsFile="results.txt"}),
                    new Example("Run file no pdf with basic result appended to text file", new Options { InFile="file.cw6", TextResultsFile="results.txt", NoPdf=true})
                };
                }
            }
        }
        #endregion Properties

        #region Methods
        public void Parse(string[] args)
        {

            // Reset before parsing so a repeated call does not keep settings from an earlier call.
            _options = new Options();
            try
            {
                _parsedResult = CommandLine.Parser.Default.ParseArguments<Options>(args);
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc);
            }
            // Any parse that is not clean, such as one with an unknown option, skips the rest,
            // leaving GoodToGo false and all options at their defaults.
            if (_parsedResult.Tag == ParserResultType.Parsed)
            {
                _parsedResult.WithParsed(o =>
                {
                    _options = o;
                });

                // Help ends the method before GoodToGo is set, so callers see GoodToGo false.
                if (_options.ShowHelp)
                {
                    ShowHelpBox();
                    return;
                }
                // badfile becomes true only when no -r value was given and at least one argument
                // exists, marking that any input file came from a bare argument.
                bool badfile = false;
                //no other options are specified but the file to run ... convert to -r run
                if (args.Length >= 1 && string.IsNullOrEmpty(_options.InFile))
                {
                    // A file found without -r is opened but not run, because Run becomes !badfile.
                    // The last argument ending in cyvavio or cw6, in any case, wins.
                    badfile = true;
                    for (int i = 0; i < args.Length; i++)
                    {
                        var argsCopy = new string[args.Length];
                        System.Array.Copy(args, 0, argsCopy, 0, argsCopy.Length);
                        foreach (var item in argsCopy)
                        {
                            //this really has to be a filename
                            if (item.ToLower().EndsWith("cyvavio") || item.ToLower().EndsWith("cw6"))
                            {
                                _options.InFile = item;
                            }
                        }
                    }
                } 
                if (!string.IsNullOrEmpty(_options.InFile))
                {
                    // Quotes are stripped and the path is made absolute against the current
                    // directory; a path that GetFullPath rejects shows an error box and clears
                    // InFile.
                    _options.InFile = RemoveQuotesAndTrim(_options.InFile);
                    _options.Run = !badfile;
                }
                if (!string.IsNullOrEmpty(_options.OutFile))
                {
                    _options.OutFile = RemoveQuotesAndTrim(_options.OutFile);
                    // Giving an output path turns Pdf on, which also overrides --nopdf through the
                    // Pdf property.
                    _options.Pdf = true;
                }

                if (!string.IsNullOrEmpty(_options.TextResultsFile))
                {
                    _options.TextResultsFile = RemoveQuotesAndTrim(_options.TextResultsFile);
                }
                // Reached only after a clean parse without help; callers check this flag before
                // acting.
                _options.GoodToGo = true;
            }
        }

        public string OutputFilename()
        {
            // An explicit -p path wins; otherwise a numbered name is built next to the input file,
            // which Parse has already made absolute.
            if (!string.IsNullOrEmpty(_options.OutFile))
            {
                return _options.OutFile;
            }
            return OutputFilenameFromInputFile(_options.InFile);
        }

        /// <summary>
        /// Strips the extension to get a base name, finds PDFs in the input's folder starting with
        /// that base and returns one more than the highest number found. For C:\cases\job.cw6 with
        /// job_000003.pdf present, the base is job and the number is 3, so the result is
        /// C:\cases\job_000004.pdf.
        /// </summary>
        public static string OutputFilenameFromInputFile(string InFile)
        {
            FileInfo fi = new FileInfo(InFile);
            string outputFile = fi.Name.Replace(fi.Extension, string.Empty);
            int maxOrdinal = 0;
            DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(InFile));
            FileInfo[] files = directory.GetFiles(string.Format("{0}*.pdf", outputFile));
            if (files != null && files.Length > 0)
            {
                foreach (var item in files)
                {
                    var test = item.Name.ToLower().Replace(outputFile.ToLower(), string.Empty);
                    // The text after the base name and before the last dot, with underscores
                    // removed, must parse as an integer: job.pdf leaves an empty string and
                    // jobfinal.pdf leaves final, and both are skipped, so with no numbered files
                    // the result ends in _000001.pdf.
                    test = test.Substring(0, test.LastIndexOf(".")).Replace("_", string.Empty);
                    {
                        int newTest = 0;
                        if (int.TryParse(test, out newTest))
                        {
                            maxOrdinal = System.Math.Max(maxOrdinal, newTest);
                        }
                    }
                }
            }
            // D6 pads the number to six digits; numbers above 999999 simply print longer.
            outputFile = string.Format("{0}_{1:D6}.pdf", Path.Combine(fi.Directory.FullName, outputFile), maxOrdinal + 1);
            return outputFile;
        }

        private void ShowHelpBox()
        {
            // The identity transforms keep the library's default heading and option text.
            var helpText = HelpText.AutoBuild(_parsedResult, current => current, current => current);
            // At the Testing result level the plain WinForms box is shown; at other levels the
            // DevExpress box is used.
            if (AssessmentCase.ResultLevel == Types.ResultLevel.Testing)
            {
                MessageBox.Show(helpText.ToString());
            }
            else
            {
                XtraMessageBox.Show(helpText.ToString());
            }
        }

        private static string RemoveQuotesAndTrim(string infile)
        {
            // Whitespace is trimmed before quotes, so quotes wrapped in spaces still come off: '
            // "a b.cw6" ' becomes a b.cw6.
            string file = infile.Trim().Trim(new char[] { '"' });
            try
            {
                file = Path.GetFullPath(file);
            }
            catch (System.Exception exc)
            {
                ShowError(exc);
                // The caller gets an empty string after the user has seen the error; for OutFile,
                // OutputFilename then treats it as no explicit path.
                return string.Empty;
            }
            return file;
        }

        private static void ShowError(System.Exception ex)
        {
            string errortext = string.Format("{0}{1}{2}", ex.Message, System.Environment.NewLine, "Try `--help' for more information.");
            if (AssessmentCase.ResultLevel == Types.ResultLevel.Testing)
            {
                MessageBox.Show(errortext, "Error");
            }
            else
            {
                XtraMessageBox.Show(errortext, "Error");
            }
        }
        #endregion Methods
    }
}
