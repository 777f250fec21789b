/*
 * Declares only the Outlook object-model members the add-in uses, as type-equivalent COM
 * interfaces. From Application, the Explorers and Inspectors collections raise NewExplorer and
 * NewInspector for each new window, and ItemSend fires as an item is sent. An Inspector's
 * CurrentItem is cast to MailItem, whose Recipients enumerate Recipient objects. Each recipient's
 * AddressEntry leads, by DisplayType, either to an ExchangeUser with an SMTP address or to an
 * ExchangeDistributionList whose Members are further AddressEntry objects.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    #region ExplorersEvents_NewExplorerEventHandler
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ExplorersEvents_NewExplorerEventHandler")]
    public delegate void ExplorersEvents_NewExplorerEventHandler([In][MarshalAs(UnmanagedType.Interface)] Explorer Explorer);
    #endregion

    #region InspectorsEvents_NewInspectorEventHandler
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.InspectorsEvents_NewInspectorEventHandler")]
    public delegate void InspectorsEvents_NewInspectorEventHandler([In][MarshalAs(UnmanagedType.Interface)] Inspector Inspector);
    #endregion

    #region ApplicationEvents_11_ItemSendEventHandler
    /// <summary>
    /// Item arrives as a bare IDispatch and must be cast before use, for example to MailItem;
    /// setting Cancel to true stops the send.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ApplicationEvents_11_ItemSendEventHandler")]
    public delegate void ApplicationEvents_11_ItemSendEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Item, [In][Out] ref bool Cancel);
    #endregion

    #region ItemEvents_10_WriteEventHandler
    /// <summary>
    /// Setting Cancel to true stops the item from being saved.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemEvents_10_WriteEventHandler")]
    public delegate void ItemEvents_10_WriteEventHandler([In][Out] ref bool Cancel);
    #endregion

    #region Application
    /// <summary>
    /// Carries the _Application IID; ItemSend comes from ApplicationEvents_11 (0006302C, DispId
    /// 61442).
    /// </summary>
    [TypeIdentifier]
    [Guid("00063001-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Application
    {
        /// <summary>
        /// This is a method rather than a property, so each call asks Outlook for the explorer
        /// window currently in front.
        /// </summary>
        [DispId(273)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Explorer ActiveExplorer();

        Explorers Explorers { [DispId(281)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        Inspectors Inspectors { [DispId(282)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61442)]
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
    }
    #endregion

    #region Explorers
    [TypeIdentifier]
    [Guid("0006300A-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Explorers
    {
        /// <summary>
        /// The handler receives the window that was just opened; keep a reference to the Explorers
        /// object for as long as the subscription is needed, since a collected wrapper stops
        /// delivering it.
        /// </summary>
        [DispId(61441)]
        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }
    #endregion

    #region Explorer
    [TypeIdentifier]
    [Guid("00063003-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Explorer
    {
        /// <summary>
        /// Bridges into the Office Core types, giving the explorer's command bars, where custom
        /// buttons can be added.
        /// </summary>
        Microsoft.Office.Core.CommandBars CommandBars { [DispId(8448)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(8467)]
        void Activate();
    }
    #endregion

    #region Inspectors
    [TypeIdentifier]
    [Guid("00063008-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Inspectors
    {
        [DispId(61441)]
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }
    #endregion

    #region Inspector
    [TypeIdentifier]
    [Guid("00063005-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Inspector
    {
        /// <summary>
        /// The item shown in the window, as IDispatch; a mail is cast to MailItem by the caller.
        /// </summary>
        object CurrentItem { [DispId(8450)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
    #endregion

    #region MailItem
    /// <summary>
    /// Carries the _MailItem IID; Write comes from ItemEvents_10 (0006302B, DispId 61442).
    /// </summary>
    [TypeIdentifier]
    [Guid("00063034-0000-0000-C000-000000000046")]
    [ComImport]
    public interface MailItem
    {
        string Body { [DispId(37120)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// This is the only writable body here; assigning it replaces the whole message body with
        /// the given HTML, while Body stays read-only.
        /// </summary>
        string HTMLBody { [DispId(62468)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(62468)] [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        Recipients Recipients { [DispId(63508)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61442)]
        event ItemEvents_10_WriteEventHandler Write;
    }
    #endregion

    #region Recipients
    /// <summary>
    /// Recipients is walked with foreach, and each element is an object to be cast to Recipient;
    /// Count allows an empty check without enumerating.
    /// </summary>
    [TypeIdentifier]
    [Guid("0006303B-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Recipients : System.Collections.IEnumerable
    {
        int Count { [DispId(80)] get; }
    }
    #endregion

    #region AddressEntries
    /// <summary>
    /// Enumerating yields AddressEntry objects, such as a distribution list's Members.
    /// </summary>
    [TypeIdentifier]
    [Guid("0006304A-0000-0000-C000-000000000046")]
    [ComImport]
    public interface AddressEntries : System.Collections.IEnumerable
    {
        int Count { [DispId(80)] get; }
    }
    #endregion

    #region ExchangeUser
    [TypeIdentifier]
    [Guid("000630C9-0000-0000-C000-000000000046")]
    [ComImport]
    public interface ExchangeUser
    {
        string PrimarySmtpAddress { [DispId(64245)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    #endregion

    #region ExchangeDistributionList
    [TypeIdentifier]
    [Guid("000630CA-0000-0000-C000-000000000046")]
    [ComImport]
    public interface ExchangeDistributionList
    {
        AddressEntries Members { [DispId(772)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
    #endregion

    #region AddressEntry
    [Guid("0006304B-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface AddressEntry
    {
        string Address { [DispId(12291)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(12291)] [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        OlDisplayType DisplayType { [DispId(14592)] get; }

        /// <summary>
        /// GetExchangeUser and GetExchangeDistributionList turn an entry into one of its Exchange
        /// views; DisplayType can choose between them, such as olUser for a person and olDistList
        /// for a list.
        /// </summary>
        [DispId(64241)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeUser GetExchangeUser();

        [DispId(64239)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeDistributionList GetExchangeDistributionList();
    }    
    #endregion

    #region OlDisplayType
    /// <summary>
    /// Only these seven values are declared; any other number Outlook returns still casts into the
    /// enum, so a switch over it falls to its default branch for such values.
    /// </summary>
    [TypeIdentifier("00062FFF-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Outlook.OlDisplayType")]
    public enum OlDisplayType
    {
        olUser = 0,
        olDistList = 1,
        olForum = 2,
        olAgent = 3,
        olOrganization = 4,
        olPrivateDistList = 5,
        olRemoteUser = 6
    }
    #endregion

    #region Recipient
    [Guid("00063045-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Recipient
    {
        string Address { [DispId(12291)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Links a recipient to its address book entry, which is the route to the Exchange user or
        /// list behind it.
        /// </summary>
        AddressEntry AddressEntry { [DispId(121)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(121)] [param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Shares DispId 14592 with AddressEntry.DisplayType, so a recipient's kind can be read
        /// without opening its entry.
        /// </summary>
        OlDisplayType DisplayType { [DispId(14592)] get; }
    }
    #endregion

}
