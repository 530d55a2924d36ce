// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Input): the keyboard is read from the keys held
// down in the game's window; there is no game pad here, so every pad reads as not connected.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    // Windows virtual-key values
    public enum Keys
    {
        /// <summary>
        /// Only these keys exist in this stub. XNA's Keys enum defines every keyboard key.
        /// </summary>
        Enter = 13,
        Escape = 27,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        A = 65,
        C = 67,
        D = 68,
        F = 70,
        S = 83,
        V = 86,
        X = 88,
        Z = 90
    }

    public static class Keyboard
    {
        internal static readonly HashSet<Keys> KeysDown = new HashSet<Keys>();

        public static KeyboardState GetState()
        {
            return new KeyboardState(new HashSet<Keys>(KeysDown));
        }
    }

    public struct KeyboardState
    {
        HashSet<Keys> m_keysDown;

        internal KeyboardState(HashSet<Keys> keysDown)
        {
            m_keysDown = keysDown;
        }

        public bool IsKeyDown(Keys key)
        {
            return m_keysDown.Contains(key);
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public enum Buttons
    {
        A,
        B,
        X,
        Y,
        LeftShoulder,
        RightShoulder,
        LeftTrigger,
        RightTrigger,
        Start,
        Back,
        DPadLeft,
        DPadRight,
        DPadUp,
        DPadDown
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }

    // A pad that is not connected: no button is down.
    public struct GamePadState
    {
        public bool IsConnected
        {
            get { return false; }
        }

        public bool IsButtonDown(Buttons button)
        {
            return false;
        }

        public bool IsButtonUp(Buttons button)
        {
            return true;
        }
    }
}
