using System;
using System.Windows.Forms;

namespace NorlaRex
{ 
    /// <summary>
    /// Event argument for full screen, consists of the value of characters pressed
    /// </summary>
    public class FullScreenEventArgs : EventArgs
    {
        int _key;

        /// <summary>
        /// Construct full screen event argument
        /// </summary>
        /// <param name="key">Key pressed</param>
        public FullScreenEventArgs(int key)
        {
            // Stores the key code as given, with no range check.
            _key = key;
        }
        /// <summary>
        /// Character value of the Key pressed
        /// </summary>
        public int KeyPressedVal
        {
            get { return _key; }
        }
    }
}
