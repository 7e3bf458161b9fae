// Stand-in for Unity's input (UnityEngine): one pointer (mouse button 0) set by the host. Not Unity's code.
namespace UnityEngine
{
    public static partial class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        // The host's pointer, in screen pixels (origin bottom-left); down/up edges last until the frame ends.
        public static void SetPointer(Vector3 screenPos, bool pressed)
        {
            mousePosition = screenPos;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }

        static partial void EndFramePartial() { down = up = false; }
    }
}
