using Game.Entities;
using Game.EventManagement;
using Game.EventManagement.Events;
using Game.Utility;
using System.Collections.Generic;

namespace Game
{
    public enum GameState
    {
        RUNNING,
        PAUSED,
        MENU
    }

    /// <summary>
    /// Owns the player's ship and its shots. World coordinates have positive Y up.
    /// </summary>
    public class GameLogic
    {
        public const float WIDTH = 400.0f;
        public const float HEIGHT = 300.0f;
        /// <summary>Game time in seconds that one update covers, as often as the window's timer ticks.</summary>
        public const float STEP_SECONDS = 0.02f;
        public const float SHIP_SPEED = 150.0f;
        public const float SHOT_SPEED = 300.0f;
        public const float FIRE_INTERVAL = 0.25f;

        public GameLogic(IEventManager eventManager)
        {
            this.eventManager = eventManager;
            Player = new Entity(1, eventManager, new Vector2D(WIDTH / 2, 20.0f));
            eventManager.AddListener(onEvent);
        }

        public Entity Player { get; }
        public List<Vector2D> Shots { get; } = new List<Vector2D>();
        public GameState State { get; private set; } = GameState.RUNNING;
        public bool IsRunning => State == GameState.RUNNING;

        /// <summary>
        /// Hands on the queued events, then, while RUNNING, advances the game by one step.
        /// </summary>
        public void Update()
        {
            eventManager.ProcessQueue();
            if (IsRunning)
                step();
        }

        /// <summary>
        /// A firing ship fires at once and then every FIRE_INTERVAL; shots that leave the window
        /// are dropped.
        /// </summary>
        private void step()
        {
            float seconds = STEP_SECONDS * speed;
            Player.Move(SHIP_SPEED * seconds);
            for (int i = Shots.Count - 1; i >= 0; i--)
            {
                Shots[i] = new Vector2D(Shots[i].X, Shots[i].Y + SHOT_SPEED * seconds);
                if (Shots[i].Y > HEIGHT)
                    Shots.RemoveAt(i);
            }
            if (!Player.IsFiring)
            {
                fireCooldown = 0.0f;
                return;
            }
            if (fireCooldown <= 0.0f)
            {
                Shots.Add(Player.Position);
                fireCooldown += FIRE_INTERVAL;
            }
            fireCooldown -= seconds;
        }

        /// <summary>
        /// To(PAUSED) sent to a paused game resumes it. Debug events change the game speed, or
        /// advance a paused game by one step.
        /// </summary>
        private void onEvent(Event evt)
        {
            if (evt is GameStateChangedEvent change)
                State = change.State == GameState.PAUSED && State == GameState.PAUSED ? GameState.RUNNING : change.State;
            else if (evt.Type == "decrease_game_speed")
                speed /= 2.0f;
            else if (evt.Type == "increase_game_speed")
                speed *= 2.0f;
            else if (evt.Type == "reset_game_speed")
                speed = 1.0f;
            else if (evt.Type == "execute_single_step" && State == GameState.PAUSED)
                step();
        }

        private IEventManager eventManager;
        private float speed = 1.0f;
        private float fireCooldown;
    }
}
