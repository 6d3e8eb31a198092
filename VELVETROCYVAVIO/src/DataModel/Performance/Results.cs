namespace VELVETRO.CYVAVIO.DataModel.Performance
{
    /// <summary>
    /// One row of a batch run: the command set it came from and the outcome of its case.
    /// ToString gives the row tab-separated, in the order of Header.
    /// </summary>
    public class Results
    {
        public int id { get; set; }
        public string CaseName { get; set; }
        public string InputFileName { get; set; }
        public string CalculationType { get; set; }
        public string FractureResult { get; set; }
        public string Errors { get; set; }

        public string Header
        {
            get { return string.Join("\t", "id", "Case name", "Input file", "Calculation type", "Fracture result", "Errors"); }
        }

        public override string ToString()
        {
            return string.Join("\t", id, CaseName, InputFileName, CalculationType, FractureResult, Errors);
        }
    }
}
