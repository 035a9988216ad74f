// Stand-in for the keyboard and mouse hook (Nova.Hook, Windows SetWindowsHookEx; not available),
// which blocks local input while the terminal is locked. No hook is installed here: the stand-in
// keeps which hooks are on and blocks nothing.
namespace Nova.Hook
{
    public class KeyboardMouseHook
    {
        private bool _keyboardHooked;
        private bool _mouseHooked;

        public void KeyboardHookStart()
        {
            _keyboardHooked = true;
        }

        public void KeyboardHookStop()
        {
            _keyboardHooked = false;
        }

        public void MouseHookStart()
        {
            _mouseHooked = true;
        }

        public void MouseHookStop()
        {
            _mouseHooked = false;
        }
    }
}
