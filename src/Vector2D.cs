/*
 * A mutable float pair used for positions and directions, plus a four-way Direction enum.
 */
namespace Game.Utility
{
    public enum Direction
    {
        Up,
        Right,
        Down,
        Left
    }

    public struct Vector2D
    {
        public Vector2D(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X;
        public float Y;
    }
}
