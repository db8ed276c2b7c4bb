/// <summary>
/// Keys for sound library entries: menu, button and footstep sounds.
/// </summary>
public enum SoundLibraryKey {
    OpenMenu,
    ButtonLevel1,
	ButtonBack,
	ButtonSelect,

	FootStep
}
