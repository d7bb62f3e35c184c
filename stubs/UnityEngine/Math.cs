// Stands in for Unity's engine API: vectors, rotations, colours and random numbers, with only the
// members that the game's scripts call. Unity itself is not rebuilt.

namespace UnityEngine
{
    /// <summary>
    /// A point or speed in the plane; converts to and from Vector3, dropping or adding z.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float a_x, float a_y)
        {
            x = a_x;
            y = a_y;
        }

        public static implicit operator Vector3(Vector2 a_vector)
        {
            return new Vector3(a_vector.x, a_vector.y);
        }

        public static implicit operator Vector2(Vector3 a_vector)
        {
            return new Vector2(a_vector.x, a_vector.y);
        }
    }

    /// <summary>
    /// A point in space.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float a_x, float a_y, float a_z = 0.0f)
        {
            x = a_x;
            y = a_y;
            z = a_z;
        }

        public static Vector3 operator +(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x + a_right.x, a_left.y + a_right.y, a_left.z + a_right.z);
        }

        public static Vector3 operator -(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x - a_right.x, a_left.y - a_right.y, a_left.z - a_right.z);
        }
    }

    /// <summary>
    /// A rotation, kept as its Euler angles in degrees from 0 to 360.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 a_angles)
        {
            Quaternion made = new Quaternion();
            made.eulerAngles = new Vector3(Wrap(a_angles.x), Wrap(a_angles.y), Wrap(a_angles.z));
            return made;
        }

        private static float Wrap(float a_angle)
        {
            return (a_angle % 360.0f + 360.0f) % 360.0f;
        }
    }

    /// <summary>
    /// A colour; two colours are equal when no channel differs by more than a tiny amount.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float a_r, float a_g, float a_b, float a_a)
        {
            r = a_r;
            g = a_g;
            b = a_b;
            a = a_a;
        }

        public static Color black
        {
            get { return new Color(0.0f, 0.0f, 0.0f, 1.0f); }
        }

        public static Color clear
        {
            get { return new Color(0.0f, 0.0f, 0.0f, 0.0f); }
        }

        public static Color Lerp(Color a_from, Color a_to, float a_t)
        {
            a_t = System.Math.Clamp(a_t, 0.0f, 1.0f);
            return new Color(a_from.r + (a_to.r - a_from.r) * a_t, a_from.g + (a_to.g - a_from.g) * a_t,
                             a_from.b + (a_to.b - a_from.b) * a_t, a_from.a + (a_to.a - a_from.a) * a_t);
        }

        public static bool operator ==(Color a_left, Color a_right)
        {
            return System.Math.Abs(a_left.r - a_right.r) <= 1e-5f && System.Math.Abs(a_left.g - a_right.g) <= 1e-5f &&
                   System.Math.Abs(a_left.b - a_right.b) <= 1e-5f && System.Math.Abs(a_left.a - a_right.a) <= 1e-5f;
        }

        public static bool operator !=(Color a_left, Color a_right)
        {
            return !(a_left == a_right);
        }
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static System.Random m_random = new System.Random();

        // The upper bound is left out.
        public static int Range(int a_min, int a_max)
        {
            return m_random.Next(a_min, a_max);
        }
    }
}
