// Stand-in for SteamVR's controller input, which no registry serves: the host sets each button a frame.
namespace Valve.VR;

// The game reads the right hand alone.
public enum SteamVR_Input_Sources
{
    RightHand
}

public class SteamVR_Action_Boolean
{
    bool held, down;

    public void Set(bool state)
    {
        down = state && !held;
        held = state;
    }

    public bool GetState(SteamVR_Input_Sources hand) => held;

    public bool GetStateDown(SteamVR_Input_Sources hand) => down;
}
