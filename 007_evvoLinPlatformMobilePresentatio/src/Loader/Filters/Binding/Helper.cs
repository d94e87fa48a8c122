/*
 * Small numeric conversion helpers.
 */
using System;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding
{
    public class Helper
    {
        public int ToInt(string value)
        {
            // Parses as float then truncates toward zero, so 3.9 gives 3 and -2.5 gives -2.
            return (int)ToFloat(value);
        }

        public int ToInt(float value)
        {
            return (int)value;
        }

        public float ToFloat(string value)
        {
            return float.Parse(value);
        }

        public double Log10(double x)
        {
            return Math.Log10(x);
        }
    }
}
