/*
 * The event kinds sent through the event manager: movement and firing aimed at one actor ID, game
 * state changes, and debug events that carry only a type string. Firing and state events can only
 * be built through their static factories. Those factories fix the type strings that listeners
 * compare against.
 */
using Game.Utility;

namespace Game.EventManagement.Events
{
    public class MoveEvent : Event
    {
        public MoveEvent(string type, int actorID, Vector2D direction) : base(type)
        {
            ActorID = actorID;
            Direction = direction;
        }

        public int ActorID { get; }
        public Vector2D Direction { get; }
    }

    public class FireWeaponEvent : Event
    {
        public static FireWeaponEvent Start(int actorID)
        {
            // Entity treats only this type string as firing, so any other FireWeaponEvent, Stop
            // included, clears IsFiring.
            return new FireWeaponEvent("ACTOR_START_FIRING", actorID);
        }

        public static FireWeaponEvent Stop(int actorID)
        {
            return new FireWeaponEvent("ACTOR_STOP_FIRING", actorID);
        }

        private FireWeaponEvent(string type, int actorID) : base(type)
        {
            ActorID = actorID;
        }

        public int ActorID { get; }
    }

    public class GameStateChangedEvent : Event
    {
        public static GameStateChangedEvent To(GameState state)
        {
            return new GameStateChangedEvent(state);
        }

        private GameStateChangedEvent(GameState state) : base("GAME_STATE_CHANGED")
        {
            State = state;
        }

        public GameState State { get; }
    }
}

namespace Game.EventManagement.Debug
{
    public class DebugEvent : Event
    {
        public DebugEvent(string type) : base(type)
        {
        }
    }
}
