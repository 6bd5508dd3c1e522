/*
 * Read-only input contract that InputManager registers as a game service, exposing keyboard and
 * gamepad state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XNALibrary
{
    public interface IInputManager
    {
        KeyboardState KeyboardState
        {
            get;
        }

        GamePadState[] GamePads
        {
            get;
        }
    }
}
