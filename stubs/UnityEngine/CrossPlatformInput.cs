// Replacement for Standard Assets' CrossPlatformInput: a button is down on the frame that the host
// pressed it (Host.Press).
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) { return UnityEngine.Host.buttons.Contains(name); }
    }
}
