using Talteno.UI;

/// <summary>
/// The panel of players in the queue, closed by PlayWindow.
/// </summary>
public class ConnectedPlayersWindow : UIOpenableElement
{
}
