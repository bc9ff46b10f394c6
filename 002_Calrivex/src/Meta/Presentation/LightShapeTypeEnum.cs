/*
 * Light shape kinds, numbered with explicit integers 0 to 2.
 */
namespace Calrivex.Meta.Presentation {
    public enum LightShapeTypeEnum
    {
        Rectangle = 0,
        Elipse = 1,
        Edge = 2
    }
}
