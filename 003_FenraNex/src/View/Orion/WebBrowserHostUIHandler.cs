using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace RealPresenceContent.View.Orion
{
    /// <summary>
    /// Hosts the UI of a WPF WebBrowser's document (IDocHostUIHandler): it hands the browser the HostUIFlags
    /// and, when the context menu is disabled, swallows the right-click menu of the page.
    /// </summary>
    public class WebBrowserHostUIHandler : IDocHostUIHandler
    {
        /// <summary>
        /// HRESULT values returned to MSHTML. S_FALSE means "not handled, use the default".
        /// </summary>
        private const int S_OK = 0;
        private const int S_FALSE = 1;
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        /// <summary>
        /// Passed to the browser through GetHostInfo.
        /// </summary>
        private const HostUIFlags Flags = HostUIFlags.DPI_AWARE | HostUIFlags.NO3DBORDER;

        private readonly WebBrowser m_browser;

        public WebBrowserHostUIHandler(WebBrowser browser)
        {
            m_browser = browser;
            // The menu is enabled by default; callers turn it off after construction.
            IsWebBrowserContextMenuEnabled = true;
            m_browser.LoadCompleted += OnLoadCompleted;
        }

        public bool IsWebBrowserContextMenuEnabled { get; set; }

        /// <summary>
        /// Each navigation can produce a new document, so the handler is installed again on every
        /// completed load. Before the first load, the browser's own defaults apply.
        /// </summary>
        private void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            ICustomDoc doc = m_browser.Document as ICustomDoc;
            // The cast yields null when the document is absent or does not expose ICustomDoc, and
            // then no handler is set.
            if (doc != null)
            {
                doc.SetUIHandler(this);
            }
        }

        /// <summary>
        /// Returns S_FALSE (browser shows its menu) only when enabled; S_OK claims the menu was
        /// shown, so nothing appears.
        /// </summary>
        int IDocHostUIHandler.ShowContextMenu(int dwID, IntPtr ppt, object pcmdtReserved, object pdispReserved)
        {
            // S_OK: the host showed its own menu (none); S_FALSE: the browser shows its menu.
            return IsWebBrowserContextMenuEnabled ? S_FALSE : S_OK;
        }

        int IDocHostUIHandler.GetHostInfo(ref DOCHOSTUIINFO pInfo)
        {
            // Only the flags and double-click fields are written; cbSize keeps the value the
            // browser filled in.
            pInfo.dwFlags = (int)Flags;
            // Zero selects the default double-click behaviour.
            pInfo.dwDoubleClick = 0;
            return S_OK;
        }

        /// <summary>
        /// S_FALSE here, and in TranslateAccelerator, TranslateUrl and FilterDataObject, leaves the
        /// browser's default behaviour, URL or data unchanged.
        /// </summary>
        int IDocHostUIHandler.ShowUI(int dwID, object activeObject, object commandTarget, object frame, object doc) { return S_FALSE; }
        /// <summary>
        /// The E_NOTIMPL members leave the browser to its own handling; their out parameters are
        /// set to null first.
        /// </summary>
        int IDocHostUIHandler.HideUI() { return E_NOTIMPL; }
        int IDocHostUIHandler.UpdateUI() { return E_NOTIMPL; }
        int IDocHostUIHandler.EnableModeless(bool fEnable) { return E_NOTIMPL; }
        int IDocHostUIHandler.OnDocWindowActivate(bool fActivate) { return E_NOTIMPL; }
        int IDocHostUIHandler.OnFrameWindowActivate(bool fActivate) { return E_NOTIMPL; }
        int IDocHostUIHandler.ResizeBorder(IntPtr prcBorder, object pUIWindow, bool fFrameWindow) { return E_NOTIMPL; }
        int IDocHostUIHandler.TranslateAccelerator(IntPtr lpMsg, ref Guid pguidCmdGroup, int nCmdID) { return S_FALSE; }
        int IDocHostUIHandler.GetOptionKeyPath(out string pchKey, int dw) { pchKey = null; return E_NOTIMPL; }
        int IDocHostUIHandler.GetDropTarget(object pDropTarget, out object ppDropTarget) { ppDropTarget = null; return E_NOTIMPL; }
        int IDocHostUIHandler.GetExternal(out object ppDispatch) { ppDispatch = null; return E_NOTIMPL; }
        int IDocHostUIHandler.TranslateUrl(int dwTranslate, string pchURLIn, out string ppchURLOut) { ppchURLOut = null; return S_FALSE; }
        int IDocHostUIHandler.FilterDataObject(object pDO, out object ppDORet) { ppDORet = null; return S_FALSE; }
    }

    /// <summary>
    /// Field order and sizes must match the native DOCHOSTUIINFO. The reserved fields are IntPtr so
    /// they follow the process pointer size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DOCHOSTUIINFO
    {
        public int cbSize;
        public int dwFlags;
        public int dwDoubleClick;
        public IntPtr dwReserved1;
        public IntPtr dwReserved2;
    }

    /// <summary>
    /// Method order must match the native vtable. PreserveSig returns each HRESULT as an int
    /// instead of turning it into an exception.
    /// </summary>
    [ComImport, Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDocHostUIHandler
    {
        [PreserveSig] int ShowContextMenu(int dwID, IntPtr ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved);
        [PreserveSig] int GetHostInfo(ref DOCHOSTUIINFO pInfo);
        [PreserveSig] int ShowUI(int dwID, [MarshalAs(UnmanagedType.IUnknown)] object activeObject, [MarshalAs(UnmanagedType.IUnknown)] object commandTarget, [MarshalAs(UnmanagedType.IUnknown)] object frame, [MarshalAs(UnmanagedType.IUnknown)] object doc);
        [PreserveSig] int HideUI();
        [PreserveSig] int UpdateUI();
        [PreserveSig] int EnableModeless(bool fEnable);
        [PreserveSig] int OnDocWindowActivate(bool fActivate);
        [PreserveSig] int OnFrameWindowActivate(bool fActivate);
        [PreserveSig] int ResizeBorder(IntPtr prcBorder, [MarshalAs(UnmanagedType.IUnknown)] object pUIWindow, bool fFrameWindow);
        [PreserveSig] int TranslateAccelerator(IntPtr lpMsg, ref Guid pguidCmdGroup, int nCmdID);
        [PreserveSig] int GetOptionKeyPath([MarshalAs(UnmanagedType.LPWStr)] out string pchKey, int dw);
        [PreserveSig] int GetDropTarget([MarshalAs(UnmanagedType.IUnknown)] object pDropTarget, [MarshalAs(UnmanagedType.IUnknown)] out object ppDropTarget);
        [PreserveSig] int GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);
        [PreserveSig] int TranslateUrl(int dwTranslate, [MarshalAs(UnmanagedType.LPWStr)] string pchURLIn, [MarshalAs(UnmanagedType.LPWStr)] out string ppchURLOut);
        [PreserveSig] int FilterDataObject([MarshalAs(UnmanagedType.IUnknown)] object pDO, [MarshalAs(UnmanagedType.IUnknown)] out object ppDORet);
    }

    [ComImport, Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ICustomDoc
    {
        [PreserveSig] int SetUIHandler(IDocHostUIHandler pUIHandler);
    }
}
