/*
 * Shared constants; SEPARATOR is the character CharacterDTO splits ids on.
 */
using UnityEngine;

public class Constants
{
    public static readonly Vector3 VECTOR_ZERO = new Vector3(0, 0, 0);

    public const char SEPARATOR = '_';
}
