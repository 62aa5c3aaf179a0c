/*
 * Builds a form that, on one button click, generates sine, square and sawtooth samples and writes
 * them into a new Origin project saved under a path the user types. The click handler first stores
 * the chosen sample rate in the static fields frequency and xIncrement, which the worksheet setup
 * and data methods both read, so it must run before them. PrepareOriginWorkbook creates the
 * columns once. SendDataToOriginWorkbook is then called eight times, and each call starts its time
 * axis where the previous block ended. Combo box indices select the rate, noise level and channel
 * count directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SampleAppC
{
    public class MainWindow : System.Windows.Forms.Form
    {
        static private int frequency;
        /// <summary>
        /// Sample spacing in seconds, 1.0 / frequency; for example, 2000 Hz gives 0.0005.
        /// </summary>
        static private double xIncrement;
        /// <summary>
        /// Passed for optional parameters of the Origin calls that are left at their defaults.
        /// </summary>
        static object Default = System.Type.Missing;
        /// <summary>
        /// Indexed by the matching combo box's SelectedIndex, so the order must follow the combo
        /// items.
        /// </summary>
        static int[] sampleRates = { 1000, 2000, 5000 };
        static double[] noiseLevels = { 0, 0.01, 0.02, 0.05 };
        /// <summary>
        /// Seconds per block; rows per block = frequency * numSeconds, so 1000 Hz gives 2000 rows.
        /// </summary>
        static double numSeconds = 2;
        static private Origin.Application app;

        private System.Windows.Forms.Button button_writeOPJ;
        private System.Windows.Forms.TextBox textBox_fileName;
        private System.Windows.Forms.ComboBox comboBox_sampleRate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.ComboBox comboBox_channels;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_noise;
        private System.Windows.Forms.CheckBox checkBox_xColumn;
        private System.ComponentModel.IContainer components = null;

        public MainWindow()
        {
            InitializeComponent();
            // Selecting index 0 keeps SelectedIndex from being -1 when it is later used as an
            // array index.
            comboBox_sampleRate.SelectedIndex = 0;
            comboBox_channels.SelectedIndex = 0;
            comboBox_noise.SelectedIndex = 0;
        }

        private void PrepareOriginWorkbook()
        {
            //Create a temporary OPJ to start with, and create a new worksheet page
            app.NewProject();
            Origin.WorksheetPage wp = app.WorksheetPages.Add(Default, Default);
            Origin.Worksheet ws = (Origin.Worksheet)wp.Layers[0];

            //If there's an X Column, add it
            if (checkBox_xColumn.Checked)
            {
                Origin.Column xCol = ws.Columns.Add(Default);
                xCol.Type = Origin.COLTYPES.COLTYPE_X;
                xCol.DataFormat = Origin.COLDATAFORMAT.DF_DOUBLE;
                xCol.LongName = "Time";
            }
            //Now add columns for Y Data
            for (int index = 0; index <= comboBox_channels.SelectedIndex; index++)
            {
                // The loop runs SelectedIndex + 1 times, so index 2 creates Ch1, Ch2 and Ch3.
                Origin.Column col = ws.Columns.Add(Default);
                col.Type = Origin.COLTYPES.COLTYPE_Y;
                col.DataFormat = Origin.COLDATAFORMAT.DF_DOUBLE;
                col.LongName = "Ch" + (index + 1);
                //If there's an X Column, we're done
                if (checkBox_xColumn.Checked)
                    continue;
                //If there's no X Column in the worksheet, set even sampling on the Y Column
                col.SetEvenSampling(0, xIncrement, Default, "Time", Default);
            }
        }
        private double SendDataToOriginWorkbook(double dStartTime)
        {
            int yColumns = comboBox_channels.SelectedIndex + 1;
            int columns = yColumns;
            int colOffset = 0;
            
            //If there's an extra X Column, add one to the Y Column count and offset the start column by 1
            if (checkBox_xColumn.Checked)
            {
                columns++;
                colOffset = 1;
            }
            
            // The cast truncates any fractional row count.
            int rows = (int)(frequency * numSeconds);
            Random random = new System.Random();

            double fRandom;
            double fNoise = noiseLevels[comboBox_noise.SelectedIndex];
            double dTimeVar = dStartTime;

            // columns counts the Y channels plus the optional X column, so dData has the same width
            // as the worksheet.
            double[,] dData = new double[rows, columns];

            for (int row = 0; row < rows; row++)
            {
                // The counts differ only when the X column is present, which then takes column 0.
                if (yColumns != columns)
                    dData[row, 0] = dTimeVar; //X Column
                // One noise value in [0, fNoise) is shared by every channel in the row.
                fRandom = random.NextDouble() * fNoise;
                dData[row, colOffset] = Waveform(dTimeVar, 0) + fRandom;
                if (yColumns > 1) dData[row, colOffset + 1] = Waveform(dTimeVar, 1) + fRandom;
                if (yColumns > 2) dData[row, colOffset + 2] = Waveform(dTimeVar, 2) + fRandom;
                dTimeVar += xIncrement;
            }

            //Send the values from the array to the active layer of the project
            app.PutWorksheet("", dData, -1, 0);

            // Returns the time after the last row, for example 0 + 2000 * 0.001 = 2.0, so the next
            // block continues from there.
            return dTimeVar;
        }
        /// <summary>
        /// Each waveform has a period of one time unit.
        /// </summary>
        private double Waveform(double time, int waveType)
        {
            double returnVal = 0;
            switch (waveType)
            {
                case 0: //Sine wave
                    returnVal = Math.Sin(2 * Math.PI * time);
                    break;
                case 1: //Square wave
                    returnVal = Math.Sin(2 * Math.PI * time);
                    // An exact zero from the sine stays 0 instead of becoming -1.
                    if (returnVal != 0)
                        returnVal = returnVal > 0 ? 1 : -1;
                    break;
                case 2: //Sawtooth wave
                    // Maps time into [-1, 1): 0.25 gives 2 * (0.25 - 0) = 0.5, and 0.75 gives 2 *
                    // (0.75 - 1) = -0.5.
                    returnVal = 2 * (time - Math.Floor(0.5 + time));
                    break;
            }
            return returnVal;
        }

        private void button_writeOPJ_Click(object sender, System.EventArgs e)
        {
            //Prepare
            frequency = sampleRates[comboBox_sampleRate.SelectedIndex];
            // Must be set before PrepareOriginWorkbook, because even sampling and the time steps
            // read it.
            xIncrement = 1.0 / frequency;

            //Connect to Origin
            app = new Origin.ApplicationClass();

            //Set initial destination for the data
            PrepareOriginWorkbook();

            //Send data to OPJ
            double dTimeVar = 0;
            //Send 8 blocks of samples
            for (int index = 0; index < 8; index++)
                dTimeVar = SendDataToOriginWorkbook(dTimeVar);

            // Save reports success as a bool, which picks the message shown.
            if (app.Save(textBox_fileName.Text))
                MessageBox.Show("Save successful.");
            else
                MessageBox.Show("Save failed.");

            app = null;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button_writeOPJ = new System.Windows.Forms.Button();
            this.textBox_fileName = new System.Windows.Forms.TextBox();
            this.comboBox_sampleRate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.comboBox_channels = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_noise = new System.Windows.Forms.ComboBox();
            this.checkBox_xColumn = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();

            this.button_writeOPJ.Location = new System.Drawing.Point(404, 171);
            this.button_writeOPJ.Name = "button_writeOPJ";
            this.button_writeOPJ.Size = new System.Drawing.Size(100, 23);
            this.button_writeOPJ.TabIndex = 0;
            this.button_writeOPJ.Text = "Write OPJ";
            this.button_writeOPJ.UseVisualStyleBackColor = true;
            this.button_writeOPJ.Click += new System.EventHandler(this.button_writeOPJ_Click);

            this.textBox_fileName.AutoCompleteCustomSource.AddRange(new string[] { "E:\\Dana Miller\\wave.opj" });
            this.textBox_fileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBox_fileName.Location = new System.Drawing.Point(129, 173);
            this.textBox_fileName.Name = "textBox_fileName";
            this.textBox_fileName.Size = new System.Drawing.Size(267, 20);
            this.textBox_fileName.TabIndex = 1;
            this.textBox_fileName.Text = "C:\\MySampleWaveform.opj";

            this.comboBox_sampleRate.AllowDrop = true;
            this.comboBox_sampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_sampleRate.FormattingEnabled = true;
            this.comboBox_sampleRate.Items.AddRange(new object[] {
                "1KHz",
                "2KHz",
                "5KHz"});
            this.comboBox_sampleRate.Location = new System.Drawing.Point(129, 75);
            this.comboBox_sampleRate.Name = "comboBox_sampleRate";
            this.comboBox_sampleRate.Size = new System.Drawing.Size(121, 21);
            this.comboBox_sampleRate.TabIndex = 2;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Sample Rate";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 176);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "OPJ Path && File Name";

            this.textBox5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox5.Location = new System.Drawing.Point(12, 12);
            this.textBox5.Multiline = true;
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new System.Drawing.Size(492, 49);
            this.textBox5.TabIndex = 13;
            this.textBox5.Text = "This will generate a 1-second wave in the wave form you choose and frequency of 50" + 
                "0Hz, and then get data by sample rate of your choice.";

            this.comboBox_channels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_channels.FormattingEnabled = true;
            this.comboBox_channels.Items.AddRange(new object[] {
                "1 Channel - Sine Wave",
                "2 Channels - Sine and Square Waves",
                "3 Channels - Sine, Square and Sawtooth Waves"});
            this.comboBox_channels.Location = new System.Drawing.Point(129, 142);
            this.comboBox_channels.Name = "comboBox_channels";
            this.comboBox_channels.Size = new System.Drawing.Size(267, 21);
            this.comboBox_channels.TabIndex = 14;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(72, 145);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Channels";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(89, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Noise";
            
            this.comboBox_noise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_noise.FormattingEnabled = true;
            this.comboBox_noise.Items.AddRange(new object[] {
                "None",
                "1%",
                "2%",
                "5%"});
            this.comboBox_noise.Location = new System.Drawing.Point(129, 109);
            this.comboBox_noise.Name = "comboBox_noise";
            this.comboBox_noise.Size = new System.Drawing.Size(121, 21);
            this.comboBox_noise.TabIndex = 17;
            
            this.checkBox_xColumn.AutoSize = true;
            this.checkBox_xColumn.Location = new System.Drawing.Point(262, 75);
            this.checkBox_xColumn.Name = "checkBox_xColumn";
            this.checkBox_xColumn.Size = new System.Drawing.Size(134, 17);
            this.checkBox_xColumn.TabIndex = 18;
            this.checkBox_xColumn.Text = "Add X Column for Time";
            this.checkBox_xColumn.UseVisualStyleBackColor = true;

            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 220);
            this.Controls.Add(this.checkBox_xColumn);
            this.Controls.Add(this.comboBox_noise);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBox_channels);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_sampleRate);
            this.Controls.Add(this.textBox_fileName);
            this.Controls.Add(this.button_writeOPJ);
            this.Name = "MainWindow";
            this.Text = "Sample Waveform Generator";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
