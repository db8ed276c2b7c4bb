// Stand-in for Werewolf.StatusIndicators (Status Indicators package: ScalingType, Services.ProjectorScaler, Components), for running without Unity.
using System.Collections.Generic;
using UnityEngine;

namespace Werewolf.StatusIndicators
{
    public enum ScalingType { LengthAndHeight, LengthOnly }
}

namespace Werewolf.StatusIndicators.Services
{
    /// <summary>Keeps each projector's size (length, width) instead of resizing a real projector.</summary>
    public static class ProjectorScaler
    {
        public static readonly Dictionary<Projector, Vector2> Sizes = new Dictionary<Projector, Vector2>();

        public static void Resize(Projector[] projectors, float scale)
        {
            Resize(projectors, ScalingType.LengthAndHeight, scale, scale);
        }

        public static void Resize(Projector[] projectors, ScalingType scalingType, float scale, float width)
        {
            foreach (var projector in projectors)
                Sizes[projector] = new Vector2(scale, scalingType == ScalingType.LengthOnly ? width : scale);
        }
    }
}

namespace Werewolf.StatusIndicators.Components
{
    // Only imported by src (its SplatTelegraph types are global).
    internal static class NamespacePlaceholder { }
}
