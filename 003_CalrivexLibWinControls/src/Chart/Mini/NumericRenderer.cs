/*
 * Computes a single numeric value for a minichart cell instead of drawing a graph. Render sums the
 * configuration's ValuesY grid according to its MergeColumns and MergeRows flags and formats the
 * result with the configured format string. It writes the text, the raw number and a calculated
 * flag back into the configuration. Because that flag is checked first, the calculation runs once
 * per configuration, and later calls only draw the buffered image.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    /// <summary>
    /// Numeric minicharts
    /// </summary>
    internal class NumericRenderer : MiniChartRendererBase , IChartRenderer, IWizard
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public NumericRenderer() : base() { } 
       
        public NumericRenderer(IMiniChartConfiguration configuration) : base() 
        {
            this.Configuration = configuration;
        }

        #region IWizard Implementation

        /// <summary>
        /// Shows a wizard
        /// </summary>
        public void ShowWizard()
        {
            //noting to do
        }

        #endregion

        #region IChartRenderer Implementation

        CellRange relevantCellRange = default(CellRange);
        public CellRange RelevantCellRange
        {
            get { return relevantCellRange; }
            set { relevantCellRange = value; }
        }

        public void Render(Graphics g, Rectangle cellBounds)
        {
            Rectangle graphBounds = cellBounds;
            
            bool renderCantBeDone = false;
            bool aspectNotMatch = false;
            Graphics gr = null;

            // Passed to double.ToString, so it accepts standard or custom numeric format strings
            // such as N2.
            string format = configuration.GetValue<string>("Query_Measure_Format_To_Use");

            // The block below runs only while no result has been stored, and it ends by setting
            // this flag, so later renders skip it.
            if (!configuration.GetValue<bool>("is_formated_value_calculated")) renderCantBeDone = true;

            if (renderCantBeDone || aspectNotMatch)
            {
                // Bitmap rejects sizes below 1, so each side is clamped; a 0 by 20 cell gives a 1
                // by 20 bitmap.
                bufferedImage = new Bitmap(graphBounds.Width < 1 ? 1 : graphBounds.Width, graphBounds.Height < 1 ? 1 : graphBounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                gr = Graphics.FromImage(bufferedImage);
                graphBounds = new Rectangle(0, 0, bufferedImage.Width, bufferedImage.Height);

                double[,] valueYs = configuration.ValuesY;
                int length1 = valueYs.GetLength(0);
                int length2 = valueYs.GetLength(1);
                string returnValue = string.Empty;
                double value = default(double);
                int i = default(int);
                int j = default(int);

                // With both flags set, every cell is summed; for {{1,2},{3,4}} the result is 10.
                if (configuration.MergeColumns && configuration.MergeRows)
                {
                    for (j = 0; j < length1; j++)
                    {
                        for (i = 0; i < length2; i++)
                        {
                            value += valueYs[j, i];
                        }
                    }
                    
                   returnValue = value.ToString(format);
                }
                else if (configuration.MergeColumns)
                {                    
                    // With only MergeColumns, row 0 alone is used, and up to three parts are
                    // joined with " | " in first, sum, last order; row 0 must have at least one
                    // column.
                    string first = "";
                    string last = "";
                    string sum = "";
                    string displayString = "";

                    if (configuration.GetValue<bool>("show_first"))
                    {
                        value = valueYs[0, 0];
                        returnValue = value.ToString(format);                        
                        first = returnValue;
                        displayString = first;
                    } 
                    
            // The sum is shown when requested or when neither first nor last is; for row 0 {2,3,5}
            // with only show_first and show_last set, the text is "2 | 5", and with no flags set
            // it is "10".
            if (configuration.GetValue<bool>("show_sum") || (configuration.GetValue<bool>("show_first") == false && configuration.GetValue<bool>("show_last") == false))
                    {
                            value = default(double);
                            for (i = 0; i < length2; i++)
                            {
                                value += valueYs[0, i];
                            }
                            returnValue = value.ToString(format);                            
                            sum = returnValue;
                            if(!string.IsNullOrEmpty(displayString))
                            {
                                displayString = $"{displayString} | {sum}";
                            }
                            else 
                            {
                                displayString = sum;
                            }
                    }

					if (configuration.GetValue<bool>("show_last"))
                    {
                        value = valueYs[0, length2 - 1];
                        returnValue = value.ToString(format);
                        last = returnValue;
                        if(!string.IsNullOrEmpty(displayString))
                        {
                            displayString =$"{displayString} | {last}";
                        }
                        else 
                        {
                            displayString = last;
                        }
                    }

                    // value now holds whichever part was computed last, so that number, not
                    // necessarily the sum, is stored as nonformated_value.
                    returnValue = displayString;                        
                }
                else if (configuration.MergeRows)
                {                    
                    // With only MergeRows, column 0 of each row is summed.
                    for (i = 0; i < length1; i++)
                    {
                        value += valueYs[i, 0];
                    }
                    
                    returnValue =  value.ToString(format);
                    
                }

                // With neither merge flag set, an empty string and 0 are stored here.
                configuration.SetValue("formated_value", (object)returnValue);
                configuration.SetValue("nonformated_value", (object)value);
                configuration.SetValue("is_formated_value_calculated", (object)true);

            }

            // Draws the buffer at the cell's top-left corner whenever one exists, whether or not
            // it was created in this call.
            if (bufferedImage != null) g.DrawImage(bufferedImage, cellBounds.X, cellBounds.Y);
        }        
        
        /// <summary>
        /// This renderer hosts no control, so callers get null.
        /// </summary>
        public Control GetGraphControl(Rectangle cellBounds)
        {
            return null;
        }

        #endregion
    }
}
