/*
 * Drives the game through the key handlers the way the window does. Each test presses or releases
 * keys, runs some number of Updates, and checks the ship's position, the shots or the state. xUnit
 * makes a fresh instance, and so a fresh game, for every test.
 */
using Game;
using Game.EventManagement;
using SpaceInvaders.Input;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Joins the controllers and the game as Main does, and hands keys on as the window does.
    /// </summary>
    public class GameTests
    {
        public GameTests()
        {
            EventManager eventManager = new EventManager();
            game = new GameLogic(eventManager);
            // The order matches Main, so a key the game controller handles never reaches the
            // player controller.
            handlers = new IKeyboardHandler[] { new GameController(eventManager, game), new PlayerController(game.Player) };
        }

        [Fact]
        public void RightMovesTheShipRightAndReleaseHaltsIt()
        {
            press(Keys.Right);
            float x = run(3).X;
            Assert.True(x > WIDTH_CENTRE);
            release(Keys.Right);
            Assert.Equal(x, run(3).X);
        }

        [Fact]
        public void WMovesTheShipUpAndReleaseHaltsIt()
        {
            // run(0) performs no update and only reads the starting position.
            float start = run(0).Y;
            press(Keys.W);
            float y = run(3).Y;
            Assert.True(y > start);
            release(Keys.W);
            Assert.Equal(y, run(3).Y);
        }

        [Fact]
        public void NewlyPressedKeyWinsItsAxis()
        {
            press(Keys.Left);
            press(Keys.D);
            Assert.True(run(3).X > WIDTH_CENTRE);
        }

        [Fact]
        public void HeldSpaceFiresShotsThatFlyUpAndOutUntilReleased()
        {
            press(Keys.Space);
            run(1);
            float y = game.Shots[0].Y;
            // The first shot comes on update 1 with a cooldown of 0.25, which drops by 0.02 each
            // update. It reaches zero again on update 14, so after 13 more updates there are
            // exactly 2 shots.
            run(13);
            Assert.Equal(2, game.Shots.Count);
            Assert.True(game.Shots[0].Y > y);
            release(Keys.Space);
            // Sixty updates carry a shot 360 units, past HEIGHT 300, even from the ship's Y of 20.
            run(60);
            Assert.Empty(game.Shots);
        }

        [Fact]
        public void PPausesAndResumesButIsIgnoredInTheMenu()
        {
            // Update hands on any queued event before State is read.
            release(Keys.P);
            run(1);
            Assert.Equal(GameState.PAUSED, game.State);
            release(Keys.Pause);
            run(1);
            Assert.Equal(GameState.RUNNING, game.State);
            release(Keys.Escape);
            run(1);
            release(Keys.P);
            run(1);
            Assert.Equal(GameState.MENU, game.State);
        }

        [Fact]
        public void EscapeReachesTheMenuAndStopsTheShip()
        {
            press(Keys.Right);
            float x = run(1).X;
            release(Keys.Escape);
            Assert.Equal(x, run(3).X);
            Assert.Equal(GameState.MENU, game.State);
        }

        [Fact]
        public void SpeedKeysScaleHowFarOneStepMoves()
        {
            press(Keys.Right);
            // X is read before run is called, because C# evaluates operands from left to right.
            float stepDistance() => -game.Player.Position.X + run(1).X;
            float normal = stepDistance();
            release(Keys.F11);
            Assert.Equal(normal * 2, stepDistance(), 3);
            release(Keys.F9);
            // Two halvings take the speed from 2 through 1 to 0.5.
            release(Keys.F9);
            Assert.Equal(normal / 2, stepDistance(), 3);
            release(Keys.F12);
            Assert.Equal(normal, stepDistance(), 3);
        }

        [Fact]
        public void SingleStepAdvancesAPausedGameOnce()
        {
            press(Keys.Right);
            release(Keys.P);
            float x = run(1).X;
            release(Keys.F10);
            // F10 runs a single step while paused, moving 150 × 0.02 = 3 units. The following
            // updates add nothing, because step runs only while RUNNING.
            Assert.Equal(x + GameLogic.SHIP_SPEED * GameLogic.STEP_SECONDS, run(3).X, 3);
        }

        private Game.Utility.Vector2D run(int updates)
        {
            for (int i = 0; i < updates; i++)
                game.Update();
            return game.Player.Position;
        }

        private void press(Keys key)
        {
            var e = new KeyEventArgs(key);
            handlers.Any(h => { h.OnKeyDown(null, e); return e.Handled; });
        }

        private void release(Keys key)
        {
            var e = new KeyEventArgs(key);
            handlers.Any(h => { h.OnKeyUp(null, e); return e.Handled; });
        }

        private const float WIDTH_CENTRE = GameLogic.WIDTH / 2;
        private GameLogic game;
        private IKeyboardHandler[] handlers;
    }
}
