// Stand-in for the Origin automation host, which is not on these machines: it keeps the project
// that the window builds in memory and saves it as plain text.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Origin
{
    public class Application
    {
        public WorksheetPages WorksheetPages { get; private set; }
        internal Worksheet ActiveWorksheet;

        public Application()
        {
            NewProject();
        }

        //Start an empty project
        public void NewProject()
        {
            WorksheetPages = new WorksheetPages(this);
            ActiveWorksheet = null;
        }

        //Write data into the active worksheet from the given row and column on;
        //row -1 means just after the worksheet's last filled row
        public void PutWorksheet(string name, double[,] data, int row, int column)
        {
            Worksheet ws = ActiveWorksheet;
            if (row < 0)
                row = ws.Columns.RowCount;
            for (int r = 0; r < data.GetLength(0); r++)
                for (int c = 0; c < data.GetLength(1); c++)
                    ws.Columns[column + c].SetValue(row + r, data[r, c]);
        }

        //Write every worksheet as text: long names, types, even sampling, then the rows
        public bool Save(string path)
        {
            StringBuilder text = new StringBuilder();
            foreach (WorksheetPage wp in WorksheetPages)
            {
                Columns cols = ((Worksheet)wp.Layers[0]).Columns;
                AppendLine(text, cols, col => col.LongName);
                AppendLine(text, cols, col => col.Type.ToString());
                AppendLine(text, cols, col => col.EvenSampling);
                int rowCount = cols.RowCount;
                for (int r = 0; r < rowCount; r++)
                    AppendLine(text, cols, col => r < col.Values.Count ? Format(col.Values[r]) : "");
            }
            try
            {
                File.WriteAllText(path, text.ToString());
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
        }

        internal static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static void AppendLine(StringBuilder text, Columns cols, Func<Column, string> cell)
        {
            for (int c = 0; c < cols.Count; c++)
                text.Append(c == 0 ? "" : "\t").Append(cell(cols[c]));
            text.AppendLine();
        }
    }

    public class ApplicationClass : Application
    {
    }
}
