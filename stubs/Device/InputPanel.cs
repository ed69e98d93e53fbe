// Stand-in for the phone's soft keyboard (Microsoft.WindowsCE.Forms.InputPanel): there is no
// keyboard to show here; the flag and its change event behave as the program expects.
using System;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        bool enabled;

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
            }
        }
    }
}
