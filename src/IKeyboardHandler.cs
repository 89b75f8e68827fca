using System.Windows.Forms;

namespace SpaceInvaders.Input
{
    /// <summary>
    /// Receives the window's key events. A handler sets e.Handled for the keys it uses; the rest
    /// go on to the next handler.
    /// </summary>
    internal interface IKeyboardHandler
    {
        void OnKeyDown(object sender, KeyEventArgs e);
        void OnKeyUp(object sender, KeyEventArgs e);
    }
}
