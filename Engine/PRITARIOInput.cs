using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace PRITARIO
{
    /// <summary>
    /// This class simplifys inputs for both keyboard and XBox360 contoller
    /// and allows easy use for this engine
    /// 
    /// It also provides the user with the opotion to remap outside of the code
    /// allowing easy configuration.
    /// </summary>
    public class PRITARIOInput
    {
        //the keys to be remappable
        public enum ePRITARIOKeys
        {
            A = 0,
            B = 1,
            X = 2,
            Y = 3,
            RT = 4,
            LT = 5,
            RB = 6,
            LB = 7,
            START = 8,
            BACK = 9,
            LEFT = 10,
            RIGHT = 11,
            UP = 12,
            DOWN = 13,
            NUM_KEYS = 14
        }

        //player numbers
        public enum ePRITARIOPlayer
        {
            ONE = 0,
            TWO = 1,
            THREE = 2,
            FOUR = 3,
            NUM_PLAYERS = 4
        }

        /// <summary>
        /// Map off the keys to be pressed for each key
        /// for player 1
        /// 
        /// </summary>
        Dictionary<ePRITARIOKeys, Keys>[] m_keyboardMaping;

        /// <summary>
        /// Map off the keys to be presses for each key
        /// for player 1
        /// </summary>
        Dictionary<ePRITARIOKeys, Buttons> m_gamepadMapping;

        public PRITARIOInput()
        {
            m_gamepadMapping = new Dictionary<ePRITARIOKeys, Buttons>();

            //Add mappings for each button
            m_gamepadMapping[ePRITARIOKeys.A] = Buttons.A;
            m_gamepadMapping[ePRITARIOKeys.B] = Buttons.B;
            m_gamepadMapping[ePRITARIOKeys.X] = Buttons.X;
            m_gamepadMapping[ePRITARIOKeys.Y] = Buttons.Y;
            m_gamepadMapping[ePRITARIOKeys.LB] = Buttons.LeftShoulder;
            m_gamepadMapping[ePRITARIOKeys.RB] = Buttons.RightShoulder;
            m_gamepadMapping[ePRITARIOKeys.LT] = Buttons.LeftTrigger;
            m_gamepadMapping[ePRITARIOKeys.RT] = Buttons.RightTrigger;
            m_gamepadMapping[ePRITARIOKeys.START] = Buttons.Start;
            m_gamepadMapping[ePRITARIOKeys.BACK] = Buttons.Back;
            m_gamepadMapping[ePRITARIOKeys.LEFT] = Buttons.DPadLeft;
            m_gamepadMapping[ePRITARIOKeys.RIGHT] = Buttons.DPadRight;
            m_gamepadMapping[ePRITARIOKeys.UP] = Buttons.DPadUp;
            m_gamepadMapping[ePRITARIOKeys.DOWN] = Buttons.DPadDown;

            //the default keys for the keyboard
            Keys[] keys = new Keys[ ]
            {
                Keys.A, Keys.S, Keys.D, Keys.F, Keys.Z,Keys.X, Keys.C, Keys.V, Keys.Enter,Keys.Escape,
                Keys.Left,Keys.Right,Keys.Up,Keys.Down
            };

            //we need for myltiple playr types to assign one of each key
            m_keyboardMaping = new Dictionary<ePRITARIOKeys, Keys>[(int)ePRITARIOPlayer.NUM_PLAYERS];

            //initialize the maps
            for( int player = 0; player < (int)ePRITARIOPlayer.NUM_PLAYERS; player++ )
            {
                // Every player starts with the same keys. Players without a pad answer to the same
                // keyboard keys until remapped.
                m_keyboardMaping[player] = new Dictionary<ePRITARIOKeys, Keys>();
                for(int i = 0; i < (int) (ePRITARIOKeys.NUM_KEYS); i++ )
                {
                    //assigns the first map to the keys
                    m_keyboardMaping[player][(ePRITARIOKeys)(i)] = keys[i];
                }
            }

        }

        /// <summary>
        /// Remaps a given key to a specific board for a given player
        /// </summary>
        /// <param name="player"></param>
        /// <param name="pritarioKey"></param>
        /// <param name="winKey"></param>
        public void MapKeyboardKeys(ePRITARIOPlayer player, ePRITARIOKeys pritarioKey, Keys winKey)
        {
            // An out-of-range player is ignored without error.
            if(player >= ePRITARIOPlayer.NUM_PLAYERS || player < ePRITARIOPlayer.ONE)
            {
                return;
            }
            // Overwrites any earlier mapping. Two engine keys may share one physical key.
            m_keyboardMaping[(int) player][pritarioKey] = winKey;
        }


        /// <summary>
        /// returns the weather the button is down for a specfic player
        /// for either the controller or the keyboard
        /// </summary>
        /// <param name="player"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsKeyDown(ePRITARIOPlayer player, ePRITARIOKeys key)
        {
            //bail if invalid ply
            if (player >= ePRITARIOPlayer.NUM_PLAYERS || player < ePRITARIOPlayer.ONE)
            {
                return false;
            }

            // A connected pad replaces the keyboard entirely for that player.
            if( GamePad.GetState((PlayerIndex)(player)).IsConnected == true)
            {
                //return the gamepad button being down
                GamePadState state = GamePad.GetState((PlayerIndex)(player));
                // NUM_KEYS has no mapping, so passing it throws KeyNotFoundException.
                return state.IsButtonDown(m_gamepadMapping[key]);
            }

            //return the keyboard key being down
            KeyboardState keyState = Keyboard.GetState();
            return keyState.IsKeyDown(m_keyboardMaping[(int)player][key]);
        }

        /// <summary>
        /// returns the weather the button is up for a specfic player
        /// for either the controller or the keyboard
        /// </summary>
        /// <param name="player"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsKeyUp(ePRITARIOPlayer player, ePRITARIOKeys key)
        {
            //bail if invalid player check
            if (player >= ePRITARIOPlayer.NUM_PLAYERS || player < ePRITARIOPlayer.ONE)
            {
                // An invalid player gives false for both IsKeyUp and IsKeyDown.
                return false;
            }

            //is the controller connected
            if (GamePad.GetState((PlayerIndex)(player)).IsConnected == true)
            {
                //return the gamepad button being up
                GamePadState state = GamePad.GetState((PlayerIndex)(player));
                return state.IsButtonUp(m_gamepadMapping[key]);
            }
            //return the keyboard key being up
            KeyboardState keyState = Keyboard.GetState();
            return keyState.IsKeyUp(m_keyboardMaping[(int)player][key]);
        }
    }
}
