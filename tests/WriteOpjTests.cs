/*
 * Drives MainWindow end to end: each test picks the sample rate, noise, channel and X-column
 * options by index, clicks Write OPJ, captures the message box text, then parses the saved file.
 * That file has three header lines (long names, column types, even sampling) and then one
 * tab-separated line per row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SampleAppC.Tests
{
    public class WriteOpjTests
    {
        //Pick the settings through the window's own controls, click Write OPJ and close the
        //message box it shows; answers the message box's text
        private static string WriteOpj(string path, int sampleRate, int noise, int channels, bool xColumn)
        {
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                ((ComboBox)window.Controls["comboBox_sampleRate"]).SelectedIndex = sampleRate;
                ((ComboBox)window.Controls["comboBox_noise"]).SelectedIndex = noise;
                ((ComboBox)window.Controls["comboBox_channels"]).SelectedIndex = channels;
                ((CheckBox)window.Controls["checkBox_xColumn"]).Checked = xColumn;
                window.Controls["textBox_fileName"].Text = path;

                string message = null;
                // PerformClick does not return while the box is open, so a Forms timer ticking
                // every 100 ms on the same message loop finds the box and closes it.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window);
                    if (box == null)
                        return;
                    // The box's text is read from its private string fields, taking the first that
                    // starts with Save; First throws if none does.
                    message = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Select(f => f.GetValue(box) as string).First(s => s != null && s.StartsWith("Save"));
                    box.Close();
                };
                timer.Start();
                ((Button)window.Controls["button_writeOPJ"]).PerformClick();
                timer.Dispose();
                // Stays null if no second form appeared before the click returned.
                return message;
            }
        }

        private static double[][] Rows(string[] lines)
        {
            // Skips the three header lines and parses each row with invariant culture, matching
            // the round-trip format the save writes.
            return lines.Skip(3).Select(l => l.Split('\t').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToArray();
        }

        [Fact]
        public void WriteOpjSavesTimeAndThreeWaves()
        {
            string path = Path.GetTempFileName();
            // Index 1 is expected to give 2000 Hz and index 2 three channels, as the row count and
            // the time check n / 2000 below show.
            Assert.Equal("Save successful.", WriteOpj(path, 1, 0, 2, true));

            string[] lines = File.ReadAllLines(path);
            Assert.Equal("Time\tCh1\tCh2\tCh3", lines[0]);
            Assert.Equal("COLTYPE_X\tCOLTYPE_Y\tCOLTYPE_Y\tCOLTYPE_Y", lines[1]);
            double[][] rows = Rows(lines);
            Assert.Equal(8 * 2000 * 2, rows.Length);
            for (int n = 0; n < rows.Length; n++)
                Assert.Equal(n / 2000.0, rows[n][0], 9);
            //0.25 s and 0.75 s into the first block, and 0.25 s into the second
            Assert.Equal(new[] { 1, 1, 0.5 }, rows[500].Skip(1).Select(v => Math.Round(v, 9)));
            // Row 1500 is 1500 / 2000 = 0.75 s, the sine's trough; the third channel runs at half
            // amplitude.
            Assert.Equal(new[] { -1, -1, -0.5 }, rows[1500].Skip(1).Select(v => Math.Round(v, 9)));
            Assert.Equal(new[] { 1, 1, 0.5 }, rows[4500].Skip(1).Select(v => Math.Round(v, 9)));
            File.Delete(path);
        }

        [Fact]
        public void WriteOpjWithoutXColumnSetsEvenSamplingAndAddsNoise()
        {
            string path = Path.GetTempFileName();
            Assert.Equal("Save successful.", WriteOpj(path, 0, 3, 0, false));

            string[] lines = File.ReadAllLines(path);
            // Without an X column, the sampling line holds start 0, increment 0.001 (1000 Hz) and
            // the X long name.
            Assert.Equal(new[] { "Ch1", "COLTYPE_Y", "0 0.001 Time" }, lines.Take(3));
            double[][] rows = Rows(lines);
            Assert.Equal(8 * 1000 * 2, rows.Length);
            //5% noise only shifts the sine upward, by less than 0.05
            double[] noise = rows.Select((r, n) => r[0] - Math.Sin(2 * Math.PI * n / 1000.0)).ToArray();
            // The -1e-9 bound allows only rounding error, and the 0.01 check below proves noise
            // was actually added.
            Assert.All(noise, d => Assert.InRange(d, -1e-9, 0.05));
            Assert.Contains(noise, d => d > 0.01);
            File.Delete(path);
        }

        [Fact]
        public void WriteOpjWithEmptyFileNameFails()
        {
            // An empty path makes File.WriteAllText throw ArgumentException, which Save turns into
            // false.
            Assert.Equal("Save failed.", WriteOpj("", 0, 0, 0, false));
        }
    }
}
