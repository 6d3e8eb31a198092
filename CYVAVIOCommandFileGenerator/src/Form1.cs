/*
 * Reads a batch command file chosen by the user, parses it into a queue of command sets, and runs
 * them on a BackgroundWorker in batches of 4 × processor count using Parallel.ForEach.
 * RunCommandFile parses and hands the queue to RunCasesInParallel, which starts bworker_DoWork.
 * The worker fills crds with results and keeps, per base-case file, a queue of deserialized
 * AssessmentCase copies so each running case gets its own instance. bworker_ProgressChanged moves
 * results into the grid-bound rds at most every 20 seconds, and bworker_RunWorkerCompleted merges
 * the rest and shows a summary. RunCasesForTest runs the same batching synchronously without the
 * copy cache.
 */
using Common.Logging;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Performance;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Licensing;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.ViewPanels.ProjectDetails;
using Runner = VELVETRO.CYVAVIO.Calculations.Probabilistic;

namespace CYVAVIO.CommandFileGenerator
{
#pragma warning disable S1200 // Classes should not be coupled to too many other classes (Single Responsibility Principle)
    public partial class Form1 : Form
#pragma warning restore S1200 // Classes should not be coupled to too many other classes (Single Responsibility Principle)
    {
        public const string STR_OpenBatch = "Crackwise 6 batch mode|*.cw6b|Crackwise 5 batch mode|*.cw5b|Default|*.*";

        private bool HasLicense()
        {
            ViewProjectDetails viewProjectDetails = new ViewProjectDetails();
            Assembly assembly = Assembly.GetAssembly(viewProjectDetails.GetType());
            // The non-short-circuit | queries both features; either one is enough to return true.
            return LicenseHelper.Instance.HasFeature(LicenseFeatures.CommandFileRunner) | LicenseHelper.Instance.HasFeature(LicenseFeatures.VELVETROWebService);
        }

        private readonly ILog _logger = LogManager.GetLogger("MainForm");

        /// <summary>
        /// Bound to gridControl1, so it must only be changed on the UI thread; the worker writes to
        /// crds instead.
        /// </summary>
        private ResultDataSource rds;
        /// <summary>
        /// Ids of results already copied into rds by progress updates, so each result is added only
        /// once between refreshes.
        /// </summary>
        private List<int> itemsAddedToBoundList;
        private readonly BackgroundWorker bworker = new BackgroundWorker();
        private readonly Stopwatch swbackgroundWorker = new Stopwatch();
        private DateTime _lastUpdate;
        /// <summary>
        /// Filled by CaseRunner from several worker threads at once; recreated at the start of each
        /// background run.
        /// </summary>
        private ConcurrentQueue<Results> crds;
        /// <summary>
        /// Overwritten with 4 × processor count at the start of each run; it also sets the
        /// per-base-case cache size of 2 × BatchSize.
        /// </summary>
        private int BatchSize = 16;

        public Form1()
        {
            InitializeComponent();
            CreateTestData();
        }

        private void CreateTestData()
        {
            rds = new ResultDataSource();
            itemsAddedToBoundList = new List<int>();
            gridControl1.DataSource = rds;
            // Set columns
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in gridView1.Columns)
            {
                // These columns are hidden at startup; CaseName is shown again by RunCommandFile
                // when the first command set has a case string.
                if(c.FieldName.Equals("Intermediates") || c.FieldName.Equals("Header") || c.FieldName.Equals("CaseName") || c.FieldName.Equals("InputFileName"))
                {
                    c.Visible= false;
                }
            }
           gridView1.BestFitColumns();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            bworker.WorkerSupportsCancellation = true;
            bworker.WorkerReportsProgress = true;
            bworker.RunWorkerCompleted += bworker_RunWorkerCompleted;
            bworker.ProgressChanged += bworker_ProgressChanged;
            bworker.DoWork += bworker_DoWork;
            // Without a license the run button stays disabled, so no batch can be started from
            // this form.
            btnReadRunText.Enabled = HasLicense();
        }

        private static byte[] GetAssessmentCaseAsBytes(string infile)
        {
            // Strips the per-cycle and per-point result collections before serializing, so the
            // bytes hold only what a fresh run needs.
            AssessmentCase baseAssCase = BasicDataModel.Load(infile).CurrentAssessment;
            //the base case doesn't need to have all the results filled out.
            //we don't need fatigue results for each cycle, or fracture points
            //so we clear them.
            //this massively reduces the time required to serialize and deserialize
            baseAssCase.BackwardsFatigueResults.Clear();
            baseAssCase.FatigueResults.Clear();
            baseAssCase.FractureResults.Clear();
            baseAssCase.GlobalResults.Clear();
            baseAssCase.BackcheckResults.Clear();
            return BasicDataModel.SerializeToByteArray(baseAssCase);
        }
        private ConcurrentQueue<AssessmentCase> PopulatedAssessmentCaseQueue(string infile)
        {
            var assCache = new ConcurrentQueue<AssessmentCase>();

            byte[] acaseByteArray = GetAssessmentCaseAsBytes(infile);

            // Deserializes 2 × BatchSize independent copies from the same bytes; one batch takes
            // at most BatchSize of them, leaving headroom.
            for (int i = 0; i < 2 * BatchSize; i++)
            {
                using (var ms = new MemoryStream(acaseByteArray))
                {
                    assCache.Enqueue(Serializer.Deserialize<AssessmentCase>(ms));
                }
            }
            return assCache;
        }

        private void RepopulateQueue(ConcurrentQueue<AssessmentCase> _cache)
        {
            // Takes one copy off the queue as the template and clones it until the queue is back
            // to 2 × BatchSize.
            AssessmentCase temp = null;
            _cache.TryDequeue(out temp);
            byte[] acaseByteArray = BasicDataModel.SerializeToByteArray(temp);
            while (_cache.Count < 2*BatchSize)
            {
                using (var ms = new MemoryStream(acaseByteArray))
                {
                    _cache.Enqueue(Serializer.Deserialize<AssessmentCase>(ms));
                }
            }
        }

        private void bworker_DoWork(object sender, DoWorkEventArgs e)
        {
            swbackgroundWorker.Restart();

            // The queue is read by index with ElementAt, never dequeued, so ccsq.Count stays the
            // total case count for progress.
            ConcurrentQueue<CommandSet> ccsq = e.Argument as ConcurrentQueue<CommandSet>;
            //pre-load the cache with 2* batchsize cases to remove the deserializer as bottleneck

            crds = new ConcurrentQueue<Results>();
            Dictionary<string, ConcurrentQueue<AssessmentCase>> _cache = new Dictionary<string, ConcurrentQueue<AssessmentCase>>();
            List<string> _cases = new List<string>();
            //do work
            ParallelOptions po = new ParallelOptions();
            int maxCpu = -1;
            string cpuText = null;
            bool parallelChecked = true;
            // Controls may only be read on the UI thread, so the worker marshals the read
            // synchronously through Invoke before using the values.
            Invoke((MethodInvoker)(() => { cpuText = txtCPUCount.Text; parallelChecked = cbxParallel.Checked; }));
            // Non-numeric text falls back to -1, which Parallel treats as no limit; an unchecked
            // parallel box forces 1 regardless.
            if (!int.TryParse(cpuText, out maxCpu))
            {
                maxCpu = -1;
            }
            po.MaxDegreeOfParallelism = maxCpu;
            if (!parallelChecked)
            {
                po.MaxDegreeOfParallelism = 1;
            }
            _lastUpdate = DateTime.Now;
            BatchSize = 4 * Environment.ProcessorCount;
            // For example, 8 processors give BatchSize 32; 100 command sets give ceil(100/32) = 4
            // batches: 0–32, 32–64, 64–96 and 96–100. An empty queue still gives one batch with
            // begin = end = 0, which runs nothing.
            int batches = Math.Max(1, (int)Math.Ceiling((double)ccsq.Count / BatchSize));
            for (int j = 0; j < batches; j++)
            {
                int begin = Math.Max(0, j * BatchSize);
                int end = Math.Min(ccsq.Count, begin + BatchSize);
                _logger.Info(string.Format("going from {0} to {1}", begin, end));
                _logger.Info("Populating cache");
                // Builds the copy queue for each base-case file first seen in this batch, before
                // any parallel work reads _cache, since Dictionary is not safe for concurrent
                // writes.
                for (int k = begin; k < end; k++)
                {
                    CommandSet baseSet = ccsq.ElementAt(k);
                    if (!_cache.ContainsKey(baseSet.BaseCase))
                    {
                        _cache.Add(baseSet.BaseCase, PopulatedAssessmentCaseQueue(baseSet.BaseCase));
                    }
                }
                _logger.Info("Populated cache");
                Stopwatch swBatch = new Stopwatch();
                swBatch.Start();
                // Partitioner.Create splits [begin, end) into index ranges; each task runs its
                // range sequentially.
                Parallel.ForEach(Partitioner.Create(begin, end), po, (range) =>
                {
                    for (int i = range.Item1; i < range.Item2; i++)
                    {
                        CommandSet cs = ccsq.ElementAt(i);
                        _logger.Info(string.Format("Running case {0} id:{1}", i, cs.id));
                        try
                        {
                            //populate the assessment case with the basecase;
                            AssessmentCase temp = null;

                            // Each case takes its own AssessmentCase copy so concurrent cases
                            // never share one mutable instance.
                            _cache[cs.BaseCase].TryDequeue(out temp);
                            cs.CurrentAssessment = temp;
                            // _cases is a plain List shared across tasks, so access is locked; it
                            // records which base cases need refilling after the batch.
                            lock (_cases)
                            {
                                if (!_cases.Contains(cs.BaseCase)) { _cases.Add(cs.BaseCase); }
                            }
                            Runner.CaseRunner cr = new Runner.CaseRunner();
                            cr.CalculateSingleThreaded(cs, crds);
                        }
                        catch (Exception except)
                        {
                            // A failing case is logged and skipped; the rest of the batch
                            // continues, and the case simply adds no result.
                            _logger.Error("Error running case", except);
                        }
                    }
                });
                _logger.Debug(string.Format("crds Count {0} [from start:{1} to stop:{2} in {3}ms]", crds.Count, begin, end, swBatch.ElapsedMilliseconds));
                // Percentage of results over total cases, e.g. 30 results of 120 cases gives
                // ceil(30 / 1.2) = 25; it can exceed 100 if a case yields several results, hence
                // the clamp in the handler.
                bworker.ReportProgress(Convert.ToInt32(Math.Ceiling((1.0 * crds.Count / (.01 * ccsq.Count)))));
                // Refilling runs between batches, after Parallel.ForEach has returned, so no task
                // is dequeuing while copies are added.
                foreach (string baseCase in _cases)
                {
                    RepopulateQueue(_cache[baseCase]);
                }
                _cases.Clear();
            }
        }
        /// <summary>
        /// Synchronous variant run on the calling thread, which must be the UI thread since it
        /// reads controls directly; each command set is run as parsed, without cached copies.
        /// </summary>
        public ConcurrentQueue<Results> RunCasesForTest(ConcurrentQueue<CommandSet> ccsq)
        {
            var crd = new ConcurrentQueue<Results>();
            ParallelOptions po = new ParallelOptions();
            int maxCpu = -1;
            if (!int.TryParse(txtCPUCount.Text, out maxCpu))
            {
                maxCpu = -1;
            }
            po.MaxDegreeOfParallelism = maxCpu;
            if (!cbxParallel.Checked)
            {
                po.MaxDegreeOfParallelism = 1;
            }
            _lastUpdate = DateTime.Now;
            BatchSize = 4 * Environment.ProcessorCount;
            int batches = Math.Max(1, (int)Math.Ceiling((double)ccsq.Count / BatchSize));
            for (int i = 0; i < batches; i++)
            {
                int begin = Math.Max(0, i * BatchSize);
                int end = Math.Min(ccsq.Count, begin + BatchSize);
                Parallel.ForEach(Partitioner.Create(begin, end), po, (range) =>
                {
                    for (int ii = range.Item1; ii < range.Item2; ii++)
                    {
                        Runner.CaseRunner cr = new Runner.CaseRunner();
                        try
                        {
                            CommandSet ccSet = ccsq.ElementAt(ii);
                            cr.CalculateSingleThreaded(ccSet, crd);
                        }
                        catch (Exception e)
                        {
                            _logger.Error("Error running case", e);
                        }
                    }
                });
            }
                // Clears the static solver settings shared by all assessment cases once every
                // batch is done, as the background completion handler also does.
                VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase.SolverSettings = null;
                _logger.Debug(string.Format("{0}",HasLicense()));
                EnableButtons(btnReadRunText);
            this.Cursor = Cursors.Default;
            return crd;
        }

        private void bworker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; label and bar update on every report, the grid only when
            // throttled conditions allow.
            progressBarWorker.Value = Math.Min(100, e.ProgressPercentage);
            lblCases.Text = string.Format("{0} cases run", crds.Count);
            // Grid refresh is skipped unless 20 seconds have passed since the last one, and then
            // only if crds leads rds by at least 50 results.
            if (_lastUpdate.AddSeconds(20) > DateTime.Now) { return; }
            gridControl1.SuspendLayout();
            if (rds.Count <= crds.Count - 50)
            {
                foreach (Results r in crds.Where((a) => !itemsAddedToBoundList.Contains(a.id)))
                {
                    itemsAddedToBoundList.Add(r.id);
                    rds.Add(r);
                }
          }
          gridControl1.ResumeLayout();
          _lastUpdate = DateTime.Now;
        }

        private void bworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            swbackgroundWorker.Stop();
            lblCases.Text = string.Format("{0} cases run", crds.Count);
            // Walks a snapshot of crds newest first, adding results not yet in rds while rds is
            // still shorter than crds.
            foreach(Results r in crds.ToList().AsEnumerable().Reverse())
            {
                if ((rds.Count < crds.Count)&& !rds.Contains(r))
                {
                    rds.Add(r);
                }
           }
            EnableButtons(btnReadRunText);
            // On a worker error no summary is shown; ShowSummary would otherwise rebuild rds from
            // crds.
            if (e.Error != null)
            {
                _logger.Error("Error running cases", e.Error);
                MessageBox.Show(e.Error.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                ShowSummary(swbackgroundWorker.Elapsed.TotalSeconds);
            }
            VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase.SolverSettings = null;
            this.Cursor = Cursors.Default;
        }

        #region Button helpers
        private static void DisableButtons(params Button[] buttons)
        {
            foreach (Button b in buttons)
            {
                b.Enabled = false;
            }
        }

        private static void EnableButtons(params Button[] buttons)
        {
            foreach (Button b in buttons)
            {
                b.Enabled = true;
            }
        }
        #endregion

        #region Metho for cyvavio batch
        private void RunCasesInParallel(ConcurrentQueue<CommandSet> ccsq)
        {
            // Clears the grid and the added-id list before starting, so ids from a previous run
            // don't block new rows.
            this.Cursor = Cursors.WaitCursor;
            DisableButtons(btnReadRunText);
            progressBarWorker.Value = 0;
            rds.Clear();
            itemsAddedToBoundList.Clear();
            bworker.RunWorkerAsync(ccsq);
        }

        /// <summary>
        /// Rebuilds rds from all results and tallies outcomes. Example: 6 fatigue results (1 with
        /// errors) and 4 fracture ones (1 AboveLine, 1 with errors, 2 clean) give within limits 9,
        /// acceptable 7, unacceptable 3, failed 10 − 9 = 1. Results of any other type count only as
        /// failures.
        /// </summary>
        private void ShowSummary(double seconds)
        {
            int withinLimits = 0;
            int acceptable = 0;
            int unacceptable = 0;
            rds.Clear();
            itemsAddedToBoundList.Clear();
            foreach (Results r in crds.ToList())
            {
                rds.Add(r);
                // Fatigue results always count as within limits; errors decide acceptable or not.
                if (r.CalculationType == "Fatigue")
                {
                    withinLimits++;
                    if (string.IsNullOrEmpty(r.Errors))
                    {
                        acceptable++;
                    }
                    else
                    {
                        unacceptable++;
                    }
                }
                else if (r.CalculationType == "Fracture+Fatigue" || !string.IsNullOrEmpty(r.FractureResult))
                {
                    // A fracture result with errors is outside limits and also counted
                    // unacceptable.
                    if (string.IsNullOrEmpty(r.Errors))
                    {
                        withinLimits++;
                    }
                    if (string.Equals(r.FractureResult, "AboveLine") || !string.IsNullOrEmpty(r.Errors))
                    {
                        unacceptable++;
                    }
                    else
                    {
                        acceptable++;
                    }
                }
            }

            MessageBox.Show(String.Format(String.Format("Ran {0} cases in {1} seconds {2} acceptable, {3} unacceptable, {4} failed validity limits \r\n [{5}seconds per case (not including validity limit failures)]", crds.Count, seconds, acceptable, unacceptable, crds.Count - withinLimits, seconds / crds.Count)));
            this.ResumeLayout();
        }

        private void btnReadRunText_Click(object sender, EventArgs e)

        {
            var inFileNames = "";
            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                openFileDialog1.Filter = STR_OpenBatch;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    inFileNames = openFileDialog1.FileName;
                    RunCommandFile(inFileNames);
                }
            }
        }

        private void RunCommandFile(string inputFile)
        {
            // Parsing happens before anything runs, so a parse failure shows a message box and no
            // run is started.
            ConcurrentQueue<CommandSet> ccsq = new ConcurrentQueue<CommandSet>();
            this.Cursor = Cursors.WaitCursor;
            var initialpath = Environment.CurrentDirectory;
            try
            {

                FileHandler fh = new FileHandler();
                ccsq = fh.ParseBatchFile(inputFile);

                CommandSet cs;

                if (ccsq.TryPeek(out cs))
                {
                    gridView1.Columns["CaseName"].Visible = !string.IsNullOrEmpty(cs.CaseStr);
                }

                // In parallel mode, reporting is switched off for every command set, matching the
                // checkbox caption.
                if (cbxParallel.Checked)
                {
                    foreach (CommandSet commandSet in ccsq)
                    {
                        commandSet.Report = false;
                    }
                }
                // Returns immediately after starting the worker, so the cursor reset below happens
                // while the run continues; completion resets it again.
                RunCasesInParallel(ccsq);
            }
            catch (InvalidDataException ive)
            {
                MessageBox.Show(ive.Message, @"Error parsing file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (FileNotFoundException fe)
            {
                MessageBox.Show(fe.Message, @"Error finding file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Puts back the working directory as it was before parsing, whatever the parse or
                // any exception left it as.
                Environment.CurrentDirectory = initialpath;
            }

            this.Cursor = Cursors.Default;
        }


        public static string DataForExcel(ResultDataSource rds)
        {
            StringBuilder sb = new StringBuilder();

            // Add Header rows
            foreach (Results r in rds)
            {
                // The header comes from the first result only; every result then adds one line
                // from its ToString. An empty rds yields an empty string.
                if (string.IsNullOrEmpty(sb.ToString()))
                {
                    sb.AppendLine(r.Header);
                }

                sb.AppendLine(r.ToString());
            }

            return sb.ToString();
        }

        private void btnCopyResultsForExcel_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(DataForExcel(rds));
        }

        private void cbxParallel_CheckedChanged(object sender, EventArgs e)
        {
            // The CPU limit is editable only in parallel mode, since sequential runs always use
            // one task.
            txtCPUCount.Enabled = cbxParallel.Checked;
        }

        #endregion

    }
}
