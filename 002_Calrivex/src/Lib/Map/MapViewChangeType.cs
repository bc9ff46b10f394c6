/*
 * Kinds of map view setting change, such as measure selection, bubble layout and size, scale type
 * and calculation type.
 */
namespace Calrivex.Lib.Map
{
    public enum MapViewChangeType
    {
        MeasureSelectionChanged,
        BubbleChartSchemaChanged,
        OverlapBubblesChanged,
        BubblesDiameterChanged,
        ScaleTypeChanged,
        CalculationTypeChanged
    }
}
