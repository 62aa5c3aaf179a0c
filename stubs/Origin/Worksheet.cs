// Stand-in for the Origin automation host, which is not on these machines: workbooks, worksheets
// and columns kept in memory for Application.Save.
using System.Collections.Generic;
using System.Linq;

namespace Origin
{
    public enum COLTYPES { COLTYPE_Y, COLTYPE_X }

    public enum COLDATAFORMAT { DF_DOUBLE }

    public class WorksheetPages : List<WorksheetPage>
    {
        private readonly Application app;

        internal WorksheetPages(Application app)
        {
            this.app = app;
        }

        //Add a workbook with one empty worksheet, which becomes the active one
        public WorksheetPage Add(object name, object template)
        {
            WorksheetPage wp = new WorksheetPage();
            app.ActiveWorksheet = new Worksheet();
            wp.Layers.Add(app.ActiveWorksheet);
            Add(wp);
            return wp;
        }
    }

    public class WorksheetPage
    {
        public readonly List<object> Layers = new List<object>();
    }

    public class Worksheet
    {
        public readonly Columns Columns = new Columns();
    }

    public class Columns
    {
        private readonly List<Column> columns = new List<Column>();

        public Column Add(object name)
        {
            Column col = new Column();
            columns.Add(col);
            return col;
        }

        internal Column this[int index] { get { return columns[index]; } }
        internal int Count { get { return columns.Count; } }
        internal int RowCount { get { return columns.Select(col => col.Values.Count).DefaultIfEmpty(0).Max(); } }
    }

    public class Column
    {
        public COLTYPES Type { get; set; }
        public COLDATAFORMAT DataFormat { get; set; }
        public string LongName { get; set; }
        internal string EvenSampling = "";
        internal readonly List<double> Values = new List<double>();

        //Keep the X axis that the column's rows are spread over: start, increment and its long name
        public void SetEvenSampling(double start, double increment, object units, string longName, object comments)
        {
            EvenSampling = Application.Format(start) + " " + Application.Format(increment) + " " + longName;
        }

        internal void SetValue(int row, double value)
        {
            while (Values.Count <= row)
                Values.Add(double.NaN);
            Values[row] = value;
        }
    }
}
