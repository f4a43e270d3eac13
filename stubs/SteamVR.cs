// Stand-in for SteamVR's controller input, which no registry serves: the host holds or lets go of
// each action's button on a hand once a frame.
using System.Collections.Generic;

namespace Valve.VR
{
    public enum SteamVR_Input_Sources
    {
        LeftHand,
        RightHand
    }

    public class SteamVR_Action_Boolean
    {
        Dictionary<SteamVR_Input_Sources, bool> held = new(), down = new();

        public void Set(SteamVR_Input_Sources hand, bool state)
        {
            down[hand] = state && !GetState(hand);
            held[hand] = state;
        }

        public bool GetState(SteamVR_Input_Sources hand) => held.GetValueOrDefault(hand);

        public bool GetStateDown(SteamVR_Input_Sources hand) => down.GetValueOrDefault(hand);
    }
}
