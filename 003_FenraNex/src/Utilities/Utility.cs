/*
 * Shared enums and plain data structs used across UI and device code. They cover which central or
 * in-call sidebar view to show, how a pairing started and launch mode. They also cover screen
 * capture mode, window frame parts, contact presence, icon sizes and docking edges, plus value
 * holders for sizes, capture rectangles and CPU details.
 */
using Microsoft.Win32;
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;
using System.Windows.Forms;

namespace RealPresenceContent.Utilities
{
    public enum CentralViewType
    {
        Unknown,
        DeviceListView,
        PinCodeView,
        PPCIPView,
        StandAlonePairedView,
        PasswordView,
        SignInMainView,
        SignInMailView,
        SignInWebView,
        SettingView,
        LabFeatureSettingView,
        SignInModeManualInputView,
        SignInModePairingView,
        SignInModePasswordView,
        SignInModePinCodeView,
        SignInModePairedView,
        AccountInfoView
    }

    public enum PairFrom
    {
        AUTO,
        MANUAL,
        RECENT,
        UNKNOWN
    }

    public enum LaunchMode
    {
        FirstLaunch,
        SignInMode,
        StandAloneMode
    }

    /// <summary>
    /// A flags enum whose members combine bitwise. Its uint base is needed because 0x80000000
    /// exceeds int.MaxValue.
    /// </summary>
    [Flags]
    enum ExecutionFlag : uint
    {
        System = 0x00000001,
        Display = 0x00000002,
        Continus = 0x80000000
    }

    public delegate void XMLAPIEventHandler(object sender, EventArgs e);

    public enum enmScreenCaptureMode
    {
        /// <summary>
        /// Capture all screen area
        /// </summary>
        Screen,
        /// <summary>
        /// Capture screen area of selected top most window.
        /// </summary>
        TopMostWindow,
        /// <summary>
        /// Capture screen area of selected window.
        /// </summary>
        SpecialWindow
    }

    public struct SIZE
    {
        public int cx;
        public int cy;
    }

    public enum WindowFrameSizeIndex
    {
        LeftBorder,
        TopBorder,
        RightBorder,
        BottomBorder,
        CaptionBar
    }

    public enum ContactStatus
    {
        UnKnown,
        Offline,
        Away,
        Available,
        Busy
    }

    /// <summary>
    /// Holds four edge coordinates rather than a position plus a size.
    /// </summary>
    public struct CaptureRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// Values are explicit and not in size order; Large is zero, so it is the default.
    /// </summary>
    public enum IconSize : int
    {
        Jumbo = 0x00000004,
        ExtraLarge = 0x00000002,
        Large = 0x00000000,
        Small = 0x00000001
    }

    public enum SiderBarInCallViewType
    {
        UnKnown,
        SendDTMFView,
        SendFECCView,
        ShareAppsView,
        SettingInCallView,
        ChatView,
        ChatInputView,
        ChatSelectView,
        MusicView
    }

    /// <summary>
    /// Numbered from zero, so Left is 0 and None is 4.
    /// </summary>
    public enum ABEdge : int
    {
        Left = 0,
        Top,
        Right,
        Bottom,
        None
    }

    /// <summary>
    /// Sizes and speeds are unsigned, and the cache fields are 64-bit.
    /// </summary>
    public struct CPUInfo
    {
        public String ID;
        public String Socket;
        public String Name;
        public String Description;
        public UInt16 AddressWidth;
        public UInt16 DataWidth;
        public UInt16 Architecture;
        public UInt32 SpeedMHz;
        public UInt32 BusSpeedMHz;
        public UInt64 L2Cache;
        public UInt64 L3Cache;
        public UInt32 Cores;
        public UInt32 Threads;
    }
}
