/*
 * Layout orientations: automatic, vertical, horizontal, or a variable item size.
 */
namespace Calrivex.Meta.Presentation {
    public enum OrientationEnum
    {
        Auto = 0,
        Vertical = 1,
        Horizontal = 2,
        HorizontalVariableItemWidth = 3,
		VertcalVariableItemHeight = 4
    }
}
