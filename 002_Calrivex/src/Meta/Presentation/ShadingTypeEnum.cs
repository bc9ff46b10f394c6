/*
 * Shading choices; None is 0, the default for an unset value.
 */
namespace Calrivex.Meta.Presentation {
    public enum ShadingTypeEnum
    {
        None = 0,
        ColorLight = 1,
        ColorDark = 2
    }
}
