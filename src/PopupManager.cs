/// <summary>
/// The PopupManager component to put in the scene (see Talteno.UI.PopupManager). Global, so files
/// without `using Talteno.UI` reach its static calls.
/// </summary>
public class PopupManager : Talteno.UI.PopupManager
{
}
