namespace Talteno.UI
{
    /// <summary>
    /// Holds the login and register windows (CredentialsController); opened after init and on
    /// logout, closed on login.
    /// </summary>
    public class LoginPopup : UIOpenableElement
    {
    }
}
