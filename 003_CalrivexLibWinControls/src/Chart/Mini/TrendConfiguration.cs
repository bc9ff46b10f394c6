/*
 * Turns one trend-line description string into four typed settings: a line type, an integer color
 * code, a line pattern and a forecast amount, held in plain read/write properties. The constructor
 * fetches each entry through GetValueByKey and assigns a property only when its TryParse succeeds.
 */
using System.Linq;
using C1.Win.C1Chart;
namespace Calrivex.Lib.WinControls.Chart.Mini
{
    public class TrendConfiguration
    {   
       
        private TrendLineTypeEnum trendLineType;

        private int colorCode;

        private LinePatternEnum linePattern;

        private decimal trendLineForcast;


        /// <summary>
        /// Parses one trend line, ';'-separated key=value entries. Each of the four keys must match
        /// exactly one entry, or the constructor throws. A value that fails to parse leaves its
        /// field at the type's default.
        /// </summary>
        public TrendConfiguration(string configurationString)
        {
            char[] splitDelimeter = new char[]{';'};
            string[] configurationStrings = configurationString.Split(splitDelimeter);
            
            string key = string.Empty;

            key = "TrendLineTypeEnum";
            TrendLineTypeEnum trendLineType;
            // Enum.TryParse accepts a member name or its numeric value and is case-sensitive here.
            if (TrendLineTypeEnum.TryParse<TrendLineTypeEnum>(GetValueByKey(configurationStrings, key), out trendLineType))
                TrendLineType = trendLineType;

            key = "Color";
            int colorCode;
            if (int.TryParse(GetValueByKey(configurationStrings, key),out colorCode))
                ColorCode = colorCode;

            key = "LinePatternEnum";
            LinePatternEnum linePattern;
            if (LinePatternEnum.TryParse<LinePatternEnum>(GetValueByKey(configurationStrings, key), out linePattern))
                LinePattern = linePattern;

            key = "TrendLineForecast";
            decimal trendLineForecast;
            // decimal.TryParse uses the current culture, so the decimal separator depends on the
            // machine settings.
            if (decimal.TryParse(GetValueByKey(configurationStrings, key), out trendLineForecast))
                TrendLineForcast = trendLineForecast;
        }
        /// <summary>
        /// Matches entries that contain the key anywhere, so Single throws when no entry or more
        /// than one entry contains it. The value is the text after the last '=', so "Color=255"
        /// yields "255", and an entry without '=' is returned whole.
        /// </summary>
        private static string GetValueByKey(string[] collection, string key)
        {
            return collection.Where(s => s.Contains(key)).Single().Split('=').Last();
        }

        public TrendLineTypeEnum TrendLineType
        {
            get { return trendLineType; }
            set { trendLineType = value; }
        }

        public int ColorCode
        {
            get { return colorCode; }
            set { colorCode = value; }
        }

        public LinePatternEnum LinePattern
        {
            get { return linePattern; }
            set { linePattern = value; }
        }

        public decimal TrendLineForcast
        {
            get { return trendLineForcast; }
            set { trendLineForcast = value; }
        }       
    }
}
