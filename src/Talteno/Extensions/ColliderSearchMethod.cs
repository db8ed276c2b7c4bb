/*
 * Lists four ways to choose among colliders, by distance, direction or angle.
 */
namespace Talteno.Extensions
{
    public enum ColliderSearchMethod
    {
        Distance,
        Direction,
        NearestIn45DegreeRange,
        FirstDistanceThenAngle,
    }
}
