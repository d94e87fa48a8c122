using System.Collections.Generic;

namespace Graphing
{
    /// <summary>
    ///   ”правление значени€ми на оси Y
    ///   ѕозвол€ет мен€ть минимальное и максимальное значени€, мен€ть прозрачность и коэффициент смещени€
    /// </summary>
    interface IDynamicAxisYControl
    {
        /// <summary>
        ///   »зменить прозрачность и смещение
        /// </summary>
        void ChangeValuesAppearance(float alpha, float coef, bool isSecondary);

        /// <summary>
        ///   »зменить минимальное и максимальное значени€ на оси Y
        /// </summary>
        void SetMaxMinValues(float minValue, float maxValue);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void SwapPointsSets();

        /// <summary>
        /// When isSecondary is omitted, it is false. The values and titles lists are passed
        /// alongside a from and to range.
        /// </summary>
        void SetYAxis(List<float> values, List<string> titles, float fromValue, float toValue, bool isSecondary = false);
    }
}
