// Stand-in for the InControl input library, not the library itself: the scene's code sets the
// controller last used and its button state in place of hardware.
namespace InControl;

public class InputControl {
    // A button went down this frame.
    public bool WasPressed;
}

public class InputDevice {
    public InputControl AnyButton = new InputControl();
}

public static class InputManager {
    // The controller last used; never null, as in the library.
    public static InputDevice ActiveDevice = new InputDevice();
}
