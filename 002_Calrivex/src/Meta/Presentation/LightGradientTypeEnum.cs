/*
 * Light gradient kinds, numbered with explicit integers 0 to 2.
 */
namespace Calrivex.Meta.Presentation {
    public enum LightGradientTypeEnum
    {
        Simple = 0,
        Triangle = 1,
        SigmeBell = 2
    }
}
