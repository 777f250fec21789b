/*
 * Declares only the part of Office's command-bar and ribbon COM types that the add-in uses, marked
 * with TypeIdentifier so the runtime treats them as equivalent to Office's own types. Data flows
 * from a CommandBars collection, whose Add returns a CommandBar. That bar's Controls.Add returns a
 * plain object, which the caller casts to CommandBarButton before setting its caption, style and
 * picture and subscribing to Click. Each enum declares a single member.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    #region _CommandBarButtonEvents_ClickEventHandler
    /// <summary>
    /// The handler receives the clicked button and a by-ref flag; setting CancelDefault to true
    /// asks Office to skip its own action for the click.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In][MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In][Out] ref bool CancelDefault);
    #endregion

    /// <summary>
    /// With no arguments, TypeIdentifier takes the type's identity from the Guid below, so that
    /// Guid must stay Office's own interface id.
    /// </summary>
    [TypeIdentifier]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    [ComImport]
    public interface IRibbonControl
    {
       /// <summary>
       /// Returns the window hosting the ribbon control as IDispatch, so the caller must cast it to
       /// the window type it expects.
       /// </summary>
       object Context { [DispId(2)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }    

    #region MsoControlType, MsoBarPosition, MsoButtonStyle
    /// <summary>
    /// Only the member in use is declared, and its number is passed to Office as it stands, so the
    /// value must not change.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoControlType")]
    public enum MsoControlType
    {
        msoControlButton = 1
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoBarPosition")]
    public enum MsoBarPosition
    {
        msoBarTop = 1
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoButtonStyle")]
    public enum MsoButtonStyle
    {
        msoButtonIconAndCaption = 3
    }
    #endregion

    #region CommandBars
    [TypeIdentifier]
    [Guid("000C0302-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBars
    {
        /// <summary>
        /// Every parameter is an optional VARIANT; arguments left out in C# reach Office as
        /// missing, so Office applies its own defaults.
        /// </summary>
        [DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBar Add([Optional][In][MarshalAs(UnmanagedType.Struct)] object Name, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Position, [Optional][In][MarshalAs(UnmanagedType.Struct)] object MenuBar, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Temporary);
    }
    #endregion

    #region CommandBar
    [TypeIdentifier]
    [Guid("000C0304-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBar
    {
        CommandBarControls Controls { [DispId(1610874883)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        bool Visible { [DispId(1610874910)] get; [DispId(1610874910)] [param: In] set; }
    }
    #endregion

    #region CommandBarControls
    [TypeIdentifier]
    [Guid("000C0306-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarControls
    {
        /// <summary>
        /// Returns the new control as the general CommandBarControl in Office; a button is cast to
        /// CommandBarButton by the caller.
        /// </summary>
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([Optional][In][MarshalAs(UnmanagedType.Struct)] object Type, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Id, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Parameter, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Before, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Temporary);
    }
    #endregion

    #region CommandBarButton
    [TypeIdentifier]
    [Guid("000C030E-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarButton
    {
        string Caption { [DispId(1610874883)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1610874883)] [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        bool Enabled { [DispId(1610874890)] get; [DispId(1610874890)] [param: In] set; }

        MsoButtonStyle Style { [DispId(1610940426)] get; [DispId(1610940426)] [param: In] set; }

        stdole.IPictureDisp Picture { [DispId(1610940430)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(1610940430)] [param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(1)]
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }
    #endregion
}
