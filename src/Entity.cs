using Game.EventManagement;
using Game.EventManagement.Events;
using Game.Utility;

namespace Game.Entities
{
    /// <summary>
    /// An actor that follows the MoveEvents and FireWeaponEvents sent to its ID.
    /// </summary>
    public class Entity
    {
        public Entity(int id, IEventManager eventManager, Vector2D position)
        {
            ID = id;
            EventManager = eventManager;
            Position = position;
            eventManager.AddListener(onEvent);
        }

        public int ID { get; }
        public IEventManager EventManager { get; }
        public Vector2D Position { get; private set; }
        public bool IsFiring { get; private set; }

        /// <summary>
        /// Moves the given distance along the direction of the latest MoveEvent.
        /// </summary>
        public void Move(float distance)
        {
            Position = new Vector2D(
                Position.X + direction.X * distance,
                Position.Y + direction.Y * distance);
        }

        /// <summary>
        /// A stop carries the directions still held, (0, 0) when none is, so start and stop
        /// alike set the direction.
        /// </summary>
        private void onEvent(Event evt)
        {
            if (evt is MoveEvent move && move.ActorID == ID)
                direction = move.Direction;
            else if (evt is FireWeaponEvent fire && fire.ActorID == ID)
                IsFiring = fire.Type == "ACTOR_START_FIRING";
        }

        private Vector2D direction;
    }
}
