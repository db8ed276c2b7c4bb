/*
 * Lists UI screen areas, with Undefined at 0 as the default value.
 */
namespace AreaUI {
    public enum UISection {
        Undefined,
        Play,
        Community,
        Shop,
        Wardrobe,
        Options,
        Cards,
        Profile,
        CharacterSelectionBeforePlay,
        LoadingScreen
    }
}
