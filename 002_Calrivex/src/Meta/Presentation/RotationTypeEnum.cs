/*
 * Quarter-turn rotations, numbered 0 to 3 for 0 to 270 degrees.
 */
namespace Calrivex.Meta.Presentation {
    public enum RotationTypeEnum
    {
        Rotate0 = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }
}
