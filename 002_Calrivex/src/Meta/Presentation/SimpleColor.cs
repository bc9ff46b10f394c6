/*
 * Stores a colour as four integer channel entries, A, R, G and B, and turns them into a WPF
 * SolidColorBrush and back through the Brush property. Brush has no entry of its own; it is always
 * built from, or split into, the four channels.
 */
using System.Windows.Media;
using Calrivex.Lib.Configuration;
using Calrivex.Meta;

namespace Calrivex.Meta.Presentation
{
    public class SimpleColor: GenericConfiguration
    {
		public virtual int A
		{
			get { return GetValue<int>("A"); }
			set { SetValue("A", value); }
		}
        
		public virtual int R
        {
            get { return GetValue<int>("R"); }
            set { SetValue("R", value); }
        }
        
		public virtual int G
        {
            get { return GetValue<int>("G"); }
            set { SetValue("G", value); }
        }
        
		public virtual int B
        {
            get { return GetValue<int>("B"); }
            set { SetValue("B", value); }
        }
		
		public System.Windows.Media.Brush Brush
		{ 
            get 
            { 
                // A new brush is made on every read. In the default unchecked context each cast to
                // byte keeps only the low 8 bits, so a channel value of 300 becomes 44.
                return new SolidColorBrush(Color.FromArgb((byte)A, (byte)R, (byte)G, (byte)B)); 
            }
            set
            {
                // Only a SolidColorBrush is accepted: any other Brush type throws
                // InvalidCastException, and a null value throws NullReferenceException when its
                // Color is read.
                Color newColor = ((SolidColorBrush)value).Color;
                A = newColor.A;
                R = newColor.R;
                G = newColor.G;
                B = newColor.B;
            }
		}
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else
                    result += string.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return result;
        }

    }

}
