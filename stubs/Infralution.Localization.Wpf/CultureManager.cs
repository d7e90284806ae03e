// Stand-in for Infralution.Localization.Wpf's CultureManager, written for this project: only what the
// window calls.
using System;
using System.Globalization;
using System.Threading;

namespace Infralution.Localization.Wpf
{
    /// <summary>
    /// Holds the UI culture of the application and tells the Resx extensions when it changes.
    /// </summary>
    public static class CultureManager
    {
        internal static event EventHandler UICultureChanged;

        public static CultureInfo UICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                Thread.CurrentThread.CurrentUICulture = value;
                var handler = UICultureChanged;
                if (handler != null)
                    handler(null, EventArgs.Empty);
            }
        }
    }
}
