/*
 * Turns key releases into game-state changes and debug commands, sent through the shared event
 * manager. Key presses are ignored. Pausing and returning to the menu are queued as
 * GameStateChangedEvent. The F9 to F12 debug commands are sent with Trigger as DebugEvent
 * instances that carry a command name. Keys it does not list are left unhandled.
 */
using Game;
using Game.EventManagement;
using Game.EventManagement.Debug;
using Game.EventManagement.Events;
using System.Windows.Forms;
namespace SpaceInvaders.Input
{
    /// <summary>
    /// Command-Dispatch for debug commands
    /// </summary>
    internal class GameController : IKeyboardHandler
    {
        public GameController(IEventManager eventManager, GameLogic game)
        {
            this.eventManager = eventManager;
            this.game = game;
        }

        public void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        public void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Marked handled up front, and only the default branch clears it, so every listed key
            // counts as consumed.
            e.Handled = true;
            switch (e.KeyCode) {
                case Keys.Pause:
                case Keys.P: // pausing
                    // A pause is only requested while the game runs or is already paused, so P in
                    // the menu does nothing; both allowed cases request the PAUSED state.
                    if (game.IsRunning || game.State == GameState.PAUSED)
                        eventManager.Queue(GameStateChangedEvent.To(GameState.PAUSED));
                    break;
                case Keys.Escape: // go to menu
                    eventManager.Queue(GameStateChangedEvent.To(GameState.MENU));
                    break;

                // debug commands
                case Keys.F9:
                    eventManager.Trigger(new DebugEvent("decrease_game_speed"));
                    break;
                case Keys.F10:
                    eventManager.Trigger(new DebugEvent("execute_single_step"));
                    break;
                case Keys.F11:
                    eventManager.Trigger(new DebugEvent("increase_game_speed"));
                    break;
                case Keys.F12:
                    eventManager.Trigger(new DebugEvent("reset_game_speed"));
                    break;

                default:
                    e.Handled = false;
                    break;
            }
        }

        private IEventManager eventManager;
        private GameLogic game;
    }
}
