// Stands in for Unity's engine API: frame time, levels, quitting and input, with only the members
// that the game's scripts call. Unity itself is not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Frame time: every frame lasts 1/60 s unless the program sets another length.
    /// </summary>
    public static class Time
    {
        public static float deltaTime = 1.0f / 60.0f;
    }

    /// <summary>
    /// Level loading and quitting; a new level replaces the current one once the frame ends.
    /// </summary>
    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int a_level)
        {
            Engine.m_nextLevel = a_level;
        }

        public static void Quit()
        {
            if (!Engine.m_quit)
            {
                Console.WriteLine("Quit");
            }
            Engine.m_quit = true;
        }
    }

    /// <summary>
    /// The keys that the input reads.
    /// </summary>
    public enum KeyCode
    {
        Space,
        LeftShift,
        Escape
    }

    /// <summary>
    /// The axes and keys held, as the program's input sets them.
    /// </summary>
    public static class Input
    {
        private static float m_horizontal;
        private static float m_vertical;
        private static HashSet<KeyCode> m_keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> m_lastKeys = new HashSet<KeyCode>();

        // Holds the axes, from -1 to 1, and the keys until the next call.
        public static void Hold(float a_horizontal, float a_vertical, params KeyCode[] a_keys)
        {
            m_horizontal = a_horizontal;
            m_vertical = a_vertical;
            m_keys = new HashSet<KeyCode>(a_keys);
        }

        public static float GetAxis(string a_name)
        {
            return a_name == "Horizontal" ? m_horizontal : a_name == "Vertical" ? m_vertical : 0.0f;
        }

        public static bool GetKey(KeyCode a_key)
        {
            return m_keys.Contains(a_key);
        }

        // True only on the first frame that the key is held.
        public static bool GetKeyDown(KeyCode a_key)
        {
            return m_keys.Contains(a_key) && !m_lastKeys.Contains(a_key);
        }

        internal static void EndFrame()
        {
            m_lastKeys = new HashSet<KeyCode>(m_keys);
        }
    }
}
