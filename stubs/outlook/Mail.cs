// Stand-in for Outlook's mail item and address book (part of the Outlook stand-in, see Host.cs):
// a mail with its HTML body and the plain text that Outlook makes of it, recipients typed as SMTP
// addresses, and Exchange users and distribution lists as an address book would hand them in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public sealed class HostMailItem : Outlook.MailItem
    {
        private string htmlBody = "<html><body></body></html>";

        public HostMailItem() { HostRecipients = new HostRecipients(); }

        public HostRecipients HostRecipients { get; private set; }
        public Outlook.Recipients Recipients { get { return HostRecipients; } }
        internal event Action HTMLBodyChanged;
        public event Outlook.ItemEvents_10_WriteEventHandler Write;

        public string HTMLBody
        {
            get { return htmlBody; }
            set { htmlBody = value ?? ""; if (HTMLBodyChanged != null) HTMLBodyChanged(); }
        }

        /// <summary>The plain text of HTMLBody: tags dropped, entities decoded, a hyperlink as its text and &lt;href&gt;.</summary>
        public string Body
        {
            get
            {
                // In Outlook, Body can also be set and then replaces the mail's body; in this stub
                // Body has no setter, and these regex steps rebuild it from HTMLBody on every
                // read.
                string text = Regex.Replace(htmlBody, "<a\\s[^>]*?href=\"([^\"]*)\"[^>]*>(.*?)</a>", "$2<$1>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                text = Regex.Replace(text, "</?(p|br|tr|div)\\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<(?!https?:)[^<>]*>", "");
                return WebUtility.HtmlDecode(text);
            }
        }

        /// <summary>The save of a mail on its way out; true when a handler cancels it.</summary>
        internal bool RaiseWrite()
        {
            bool cancel = false;
            if (Write != null) Write(ref cancel);
            return cancel;
        }
    }

    public sealed class HostRecipients : Outlook.Recipients
    {
        /// <summary>The To box: addresses separated by ';', each an SMTP recipient.</summary>
        public string To { get; set; }
        private readonly List<Outlook.Recipient> picked = new List<Outlook.Recipient>();

        /// <summary>A recipient picked from the address book.</summary>
        public void Pick(HostAddressEntry entry) { picked.Add(new HostRecipient(entry)); }

        private IEnumerable<Outlook.Recipient> All()
        {
            // In Outlook, To is a property of the mail item, not of its Recipients collection. In
            // this stub it sits on the collection, and each Count or enumeration splits it again
            // into fresh SMTP recipients, ahead of the address-book picks.
            IEnumerable<Outlook.Recipient> typed = (To ?? "").Split(';').Select(a => a.Trim()).Where(a => a != "")
                .Select(a => (Outlook.Recipient)new HostRecipient(HostAddressEntry.Smtp(a)));
            return typed.Concat(picked);
        }

        public int Count { get { return All().Count(); } }
        public IEnumerator GetEnumerator() { return All().GetEnumerator(); }
    }

    public sealed class HostRecipient : Outlook.Recipient
    {
        private Outlook.AddressEntry entry;
        public HostRecipient(HostAddressEntry entry) { this.entry = entry; }

        public string Address { get { return entry.Address; } }
        public Outlook.AddressEntry AddressEntry { get { return entry; } set { entry = value; } }
        public Outlook.OlDisplayType DisplayType { get { return entry.DisplayType; } }
    }

    public sealed class HostAddressEntry : Outlook.AddressEntry
    {
        private HostExchangeUser user;
        private HostDistributionList list;

        public static HostAddressEntry Smtp(string address)
        {
            return new HostAddressEntry { Address = address, DisplayType = Outlook.OlDisplayType.olUser };
        }

        public static HostAddressEntry ExchangeUser(string legacyAddress, string smtpAddress)
        {
            return new HostAddressEntry { Address = legacyAddress, DisplayType = Outlook.OlDisplayType.olUser, user = new HostExchangeUser(smtpAddress) };
        }

        public static HostAddressEntry DistributionList(string address, params HostAddressEntry[] members)
        {
            return new HostAddressEntry { Address = address, DisplayType = Outlook.OlDisplayType.olDistList, list = new HostDistributionList(members) };
        }

        public string Address { get; set; }
        public Outlook.OlDisplayType DisplayType { get; private set; }
        public Outlook.ExchangeUser GetExchangeUser() { return user; }
        public Outlook.ExchangeDistributionList GetExchangeDistributionList() { return list; }
    }

    public sealed class HostExchangeUser : Outlook.ExchangeUser
    {
        public HostExchangeUser(string smtpAddress) { PrimarySmtpAddress = smtpAddress; }
        public string PrimarySmtpAddress { get; private set; }
    }

    public sealed class HostDistributionList : Outlook.ExchangeDistributionList
    {
        private readonly HostAddressEntries members;
        public HostDistributionList(IEnumerable<HostAddressEntry> members) { this.members = new HostAddressEntries(members); }
        public Outlook.AddressEntries Members { get { return members; } }
    }

    public sealed class HostAddressEntries : Outlook.AddressEntries
    {
        private readonly List<HostAddressEntry> entries;
        public HostAddressEntries(IEnumerable<HostAddressEntry> entries) { this.entries = entries.ToList(); }
        public int Count { get { return entries.Count; } }
        public IEnumerator GetEnumerator() { return entries.GetEnumerator(); }
    }
}
