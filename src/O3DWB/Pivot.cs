/*
 * Declares two pivot choices: an object's center or its bottom center.
 */
using UnityEngine;

namespace O3DWB
{
    public enum Pivot
    {
        Center,
        BottomCenter
    }
}
