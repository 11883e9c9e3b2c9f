// Stand-in for Unity Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput):
// the host holds the virtual buttons; TouchPad.dontMess is true while the player holds the swipe pad.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        public static bool GetButton(string name) => held.Contains(name);
    }

    public class TouchPad
    {
        public static bool dontMess;
    }
}
