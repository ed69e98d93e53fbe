// Stand-in for the phone's Microsoft.WindowsMobile.Status library: only the members SeldeVel calls.
// The clock reports this machine's time, the network count this machine's interfaces that are up;
// there is no phone radio, no owner number and no battery, so those read as absent or full.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty { Time, PowerBatteryStrength, PhoneSignalStrength }

    public enum BatteryLevel { VeryLow, Low, Medium, High, VeryHigh }

    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(object newValue) { NewValue = newValue; }
        public object NewValue { get; private set; }
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    public class SystemState : IDisposable
    {
        readonly System.Windows.Forms.Timer minuteTimer;
        int lastMinute = DateTime.Now.Minute;

        public event ChangeEventHandler Changed;

        // Only the clock changes here; its timer is made on the creating (UI) thread and fires there.
        public SystemState(SystemProperty property)
        {
            if (property != SystemProperty.Time) return;
            minuteTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            minuteTimer.Tick += delegate
            {
                DateTime now = Time;
                if (now.Minute == lastMinute || Changed == null) return;
                lastMinute = now.Minute;
                Changed(this, new ChangeEventArgs(now));
            };
            minuteTimer.Start();
        }

        // Stops the change notifications.
        public void Dispose()
        {
            if (minuteTimer != null) minuteTimer.Dispose();
        }

        public static DateTime Time { get { return DateTime.Now; } }
        public static BatteryLevel PowerBatteryStrength { get { return BatteryLevel.VeryHigh; } }
        public static int PhoneSignalStrength { get { return 0; } }
        public static string OwnerPhoneNumber { get { return string.Empty; } }

        public static int ConnectionsNetworkCount
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Count(n =>
                    n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
            }
        }
        public static int ConnectionsBluetoothCount { get { return 0; } }
        public static int ConnectionsDesktopCount { get { return 0; } }
        public static int ConnectionsProxyCount { get { return 0; } }
        public static int ConnectionsUnknownCount { get { return 0; } }
        public static int ConnectionsVpnCount { get { return 0; } }
    }
}
