using System;

namespace IpPbx.Client.PlugIns.ContactStore.Common.Plugin
{
    /// <summary>
    /// An action a plug-in offers for one contact on the result page: a link that calls the plug-in method
    /// <see cref="Method"/> of the web server with the contact's id.
    /// </summary>
    [Serializable]
    public class ContactDataAction
    {
        public ContactDataAction()
        {
            Method = string.Empty;
            Caption = string.Empty;
            Url = string.Empty;
        }

        public ContactDataAction(string method, string caption, string url)
        {
            Method = method ?? string.Empty;
            Caption = caption ?? string.Empty;
            Url = url ?? string.Empty;
        }

        /// <summary>Name of the plug-in method the action calls.</summary>
        public string Method { get; set; }

        public string Caption { get; set; }

        public string Url { get; set; }
    }

    [Serializable]
    public class ContactDataActionWithIcon : ContactDataAction
    {
        public ContactDataActionWithIcon()
        {
            IconUrl = string.Empty;
        }

        public ContactDataActionWithIcon(string method, string caption, string url, string iconUrl)
            : base(method, caption, url)
        {
            IconUrl = iconUrl ?? string.Empty;
        }

        public string IconUrl { get; set; }
    }

    /// <summary>
    /// An action shown as a button that is on or off.
    /// </summary>
    [Serializable]
    public class ContactDataActionToggleButton : ContactDataAction
    {
        public ContactDataActionToggleButton() { }

        public ContactDataActionToggleButton(string method, string caption, string url, bool isPressed)
            : base(method, caption, url)
        {
            IsPressed = isPressed;
        }

        public bool IsPressed { get; set; }
    }

    [Serializable]
    public class ContactDataActionToggleButtonWithIcon : ContactDataActionToggleButton
    {
        public ContactDataActionToggleButtonWithIcon()
        {
            IconUrl = string.Empty;
        }

        public ContactDataActionToggleButtonWithIcon(string method, string caption, string url, bool isPressed, string iconUrl)
            : base(method, caption, url, isPressed)
        {
            IconUrl = iconUrl ?? string.Empty;
        }

        public string IconUrl { get; set; }
    }
}
