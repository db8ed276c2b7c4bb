/*
 * Enumerates character states, with DEFAULT as the zero and default value.
 */
namespace RPGCharacterAnims
{
    public enum RPGCharacterState
    {
        DEFAULT,
        BLOCKING,
        STRAFING,
        CLIMBING,
        SWIMMING       
    }
}
