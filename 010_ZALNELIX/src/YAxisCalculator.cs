using System;
using System.Collections.Generic;

public class YAxisCalculatorParameters
{
    public YAxisCalculatorParameters()
    {
        // Значения по умолчанию
        MinValue = 0;
        MaxValue = 1;
        MinIntervalCount = 1;
        MaxIntervalCount = 1;
        MultipleOf = 1;
    }

    /// <summary>
    /// Минимальное заполняемое значение
    /// </summary>
    public double MinValue { get; set; }

    /// <summary>
    /// Максимальное заполняемое занчение
    /// </summary>
    public double MaxValue { get; set; }

    /// <summary>
    /// Минимальное количество интервалов
    /// </summary>
    public int MinIntervalCount { get; set; }

    /// <summary>
    /// Максмальое количество интервалов
    /// </summary>
    public int MaxIntervalCount { get; set; }

    /// <summary>
    /// Кратность заполнеяемых значений. Каждый элемент, найденный алгоритмом, кратен данному число, включая
    /// самое последнее значние интервала
    /// </summary>
    public double MultipleOf { get; set; }
}

public static class YAxisCalculator
{
    /// <summary>
    /// Tries every interval count in the range and keeps the one whose rounded step overshoots the
    /// exact step least. The error is at least 1. stepCount is the number of tick values, which is
    /// intervals plus one. An empty or inverted range gives zero ticks.
    /// </summary>
    public static void CalculateValuesFromData(YAxisCalculatorParameters parameters, out int stepCount, out double stepSize)
    {
        if (parameters.MinIntervalCount > parameters.MaxIntervalCount)
        {
            // Equal counts are allowed, so only a strictly greater minimum is rejected.
            throw new ArgumentException("minIntervalCount must be less than maxIntervalCount");
        }
        if (parameters.MaxValue <= parameters.MinValue)
        {
            stepCount = 0;
            stepSize = 0;
            return;
        }

        double minError = double.MaxValue;
        int minK = 0;
        double minStep = 0;

        for (int i = parameters.MinIntervalCount; i <= parameters.MaxIntervalCount; i++)
        {
            double difference = parameters.MaxValue - parameters.MinValue;
            // The error uses the difference, and the ticks below start at MinValue.
            double step = difference / i;
            double potentialStep = EstimateStep(difference, i, parameters.MultipleOf);
            double error = potentialStep / step;

            if (error < minError)
            {
                minError = error;
                minK = i;
                minStep = potentialStep;
            }
        }
        stepCount = minK + 1;
        stepSize = minStep;
    }

    public static IEnumerable<double> EnumerateValuesFromData(YAxisCalculatorParameters parameters)
    {
        int stepCount;
        double stepSize;
        CalculateValuesFromData(parameters, out stepCount, out stepSize);

        for (int i = 0; i < stepCount; i++)
        {
            // Ticks start at MinValue.
            yield return parameters.MinValue + i * stepSize;
        }
    }

    /// <summary>
    /// Рассчитывает оптимальное значения шагов по Ы, исходя из кратности значений
    /// </summary>
    private static double EstimateStep(double maxValue, int count, double multipleOf)
    {
        // Scales the raw step into [10,100], rounds up to a multiple of 5, then scales back. For
        // example, max 37, count 4, multipleOf 1 gives 9.25, scaled to 92.5, rounded to 95, then
        // 9.5 and ceiling 10. A zero or negative input makes the loops never end.
        double value1 = maxValue / multipleOf / count;
        double multiplyer = 1;

        while (value1 > 100)
        {
            value1 /= 10;
            multiplyer *= 10;
        }
        while (value1 < 10)
        {
            value1 *= 10;
            multiplyer /= 10;
        }

        // Округление
        int intValue1 = (int)Math.Ceiling(value1);
        if (intValue1 % 5 != 0)
            value1 = ((intValue1 / 5) + 1) * 5;
        else
            value1 = intValue1;
        return Math.Ceiling(value1 * multiplyer) * multipleOf;
    }
}
