using UnityEngine.InputSystem;

// The game's input actions. Unity generates this class from the input actions asset; this is its plainest form:
// the map Player with its eight actions.
public class PlayerControls
{
    public PlayerActions Player = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Move = new InputAction("Move");
        public InputAction Aim = new InputAction("Aim");
        public InputAction Shoot = new InputAction("Shoot");
        public InputAction Boost = new InputAction("Boost");
        public InputAction ChangeWeapon = new InputAction("ChangeWeapon");
        public InputAction GodMode = new InputAction("GodMode");
        public InputAction ChangeLevel = new InputAction("ChangeLevel");
        public InputAction EnableDebugText = new InputAction("EnableDebugText");

        InputAction[] all => new[] { Move, Aim, Shoot, Boost, ChangeWeapon, GodMode, ChangeLevel, EnableDebugText };

        public void Enable()
        {
            foreach (InputAction action in all) action.Enable();
        }

        public void Disable()
        {
            foreach (InputAction action in all) action.Disable();
        }
    }
}
