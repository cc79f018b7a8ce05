// Stand-in for the InControl input library, which can't be had here. The game only names these
// types; no member is called.
namespace InControl
{
    public class InputDevice
    {
    }

    public abstract class PlayerActionSet
    {
    }
}
