/*
 * Turns keyboard presses and releases into movement and firing events for one player entity,
 * queued on that entity's event manager. A table of each key's pressed state is updated before
 * every dispatch. This lets determineDirectionAndIssueMove rebuild the movement vector from all
 * movement keys still held, rather than from only the key that changed. Arrow keys and WASD act
 * alike, and Space starts and stops firing.
 */
using Game.Entities;
using Game.EventManagement;
using Game.EventManagement.Events;
using Game.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SpaceInvaders.Input
{
    /// <summary>
    /// This class follows the Command pattern to dispatch keyboard
    /// events to the player actor controller.
    /// </summary>
    internal class PlayerController : IKeyboardHandler
    {
        /// <summary>
        /// Written by OnKeyDown and OnKeyUp and read by the direction logic, so it must contain
        /// every key the handlers look up.
        /// </summary>
        Dictionary<Keys, bool> isKeyDown = new Dictionary<Keys, bool>();

        public PlayerController(Entity playerEntity)
        {
            this.playerEntity = playerEntity;
            this.eventManager = playerEntity.EventManager;

            // Fill up dictionary with default pressed = false states
            foreach (Keys key in System.Enum.GetValues(typeof(Keys)))
                if (!isKeyDown.ContainsKey(key)) isKeyDown.Add(key, false);
        }

        public void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Recorded before the switch so the held-key scan already sees this key.
            isKeyDown[e.KeyCode] = true;
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Right:
                case Keys.D:
                    determineDirectionAndIssueMove(Direction.Right, true);
                    break;
                case Keys.Left:
                case Keys.A:
                    determineDirectionAndIssueMove(Direction.Left, true);
                    break;
                case Keys.Space:
                    eventManager.Queue(FireWeaponEvent.Start(playerEntity.ID));
                    break;
                case Keys.Up:
                case Keys.W:
                    determineDirectionAndIssueMove(Direction.Up, true);
                    break;
                case Keys.Down:
                case Keys.S:
                    determineDirectionAndIssueMove(Direction.Down, true);
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }
        /// <summary>
        /// Axis components are set in the order Up, Right, Down, Left, so when opposite keys are
        /// both held the later one wins. On a start, newDirection is applied last and overrides
        /// that. For example, with Left held and Right then pressed, X goes +1, then -1, and ends
        /// at +1.
        /// </summary>
        private void determineDirectionAndIssueMove(
            Direction newDirection,
            bool startMovingIntoDirection)
        {
            // Determine Direction
            Vector2D direction = new Vector2D(0.0f, 0.0f);
            if (isKeyDown[Keys.Up] || isKeyDown[Keys.W])
                setMoveDirection(ref direction, Direction.Up);
            if (isKeyDown[Keys.Right] || isKeyDown[Keys.D])
                setMoveDirection(ref direction, Direction.Right);
            if (isKeyDown[Keys.Down] || isKeyDown[Keys.S])
                setMoveDirection(ref direction, Direction.Down);
            if (isKeyDown[Keys.Left] || isKeyDown[Keys.A])
                setMoveDirection(ref direction, Direction.Left);

            if (startMovingIntoDirection)
                setMoveDirection(ref direction, newDirection);

            // Issue move
            string eventType = startMovingIntoDirection ?
                "ACTOR_START_MOVING" :
                "ACTOR_STOP_MOVING";
            eventManager.Queue(new MoveEvent(
                eventType,
                playerEntity.ID,
                direction));
        }
        /// <summary>
        /// Writes only the component for that direction's axis, with Y positive for Up, and leaves
        /// the other component as it was.
        /// </summary>
        private void setMoveDirection(ref Vector2D vec, Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    vec.Y = +1.0f;
                    break;
                case Direction.Right:
                    vec.X = +1.0f;
                    break;
                case Direction.Down:
                    vec.Y = -1.0f;
                    break;
                case Direction.Left:
                    vec.X = -1.0f;
                    break;
            }
        }

        public void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Cleared first so the direction rebuild leaves out the released key.
            isKeyDown[e.KeyCode] = false;
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.W:
                    determineDirectionAndIssueMove(Direction.Up, false);
                    break;

                case Keys.Right:
                case Keys.D:
                    determineDirectionAndIssueMove(Direction.Right, false);
                    break;

                case Keys.Down:
                case Keys.S:
                    determineDirectionAndIssueMove(Direction.Down, false);
                    break;

                case Keys.Left:
                case Keys.A:
                    determineDirectionAndIssueMove(Direction.Left, false);
                    break;

                case Keys.Space:
                    eventManager.Queue(FireWeaponEvent.Stop(playerEntity.ID));
                    break;

                default:
                    e.Handled = false;
                    break;
            }
        }

        private Entity playerEntity;
        private IEventManager eventManager;
    }
}
