/*
 * Builds one event manager and one game and runs the window, which updates the game on each timer
 * tick and repaints it. The game controller comes before the player controller, so it gets the
 * first chance at every key.
 */
using Game;
using Game.EventManagement;
using SpaceInvaders.Input;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpaceInvaders
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            EventManager eventManager = new EventManager();
            GameLogic game = new GameLogic(eventManager);
            Application.Run(new GameForm(
                game,
                new GameController(eventManager, game),
                new PlayerController(game.Player)));
        }
    }

    /// <summary>
    /// Hands each key to the handlers in turn until one handles it, updates the game on a timer
    /// and draws it with Up at the top of the screen.
    /// </summary>
    internal class GameForm : Form
    {
        public GameForm(GameLogic game, params IKeyboardHandler[] handlers)
        {
            this.game = game;
            Text = "Space Invaders";
            ClientSize = new Size((int)GameLogic.WIDTH, (int)GameLogic.HEIGHT);
            DoubleBuffered = true;
            // Any stops at the first handler that sets e.Handled, so a key the game controller
            // claims never reaches the player controller.
            KeyDown += (sender, e) => handlers.Any(h => { h.OnKeyDown(sender, e); return e.Handled; });
            KeyUp += (sender, e) => handlers.Any(h => { h.OnKeyUp(sender, e); return e.Handled; });
            // 0.02 seconds gives a 20 ms interval, and each tick runs exactly one Update.
            timer.Interval = (int)(GameLogic.STEP_SECONDS * 1000);
            timer.Tick += (sender, e) =>
            {
                game.Update();
                Invalidate();
            };
            timer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
            // World Y points up and screen Y points down, so HEIGHT - Y flips it. For example, the
            // ship at its starting Y of 20 has its top edge drawn at screen Y 275.
            e.Graphics.FillRectangle(Brushes.Lime, game.Player.Position.X - 10, GameLogic.HEIGHT - game.Player.Position.Y - 5, 20, 10);
            foreach (var shot in game.Shots)
                e.Graphics.FillRectangle(Brushes.Yellow, shot.X - 1, GameLogic.HEIGHT - shot.Y - 4, 2, 8);
            e.Graphics.DrawString(game.State.ToString(), Font, Brushes.White, 4, 4);
        }

        private GameLogic game;
        private Timer timer = new Timer();
    }
}
