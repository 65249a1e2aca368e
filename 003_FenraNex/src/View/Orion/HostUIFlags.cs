using mshtml;
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.View.Orion
{
    [Flags]
    public enum HostUIFlags
    {
        /// <summary>
        //  /*======================================================================
        //  * DIALOG Feature
        //  *
        //  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        //  * There are some differences in how this IE5 feature works when
        //  * set "on" ("=yes" or "=1") vs. "off" ("=no" or "=0")
        //  * - ON MSHTML window.open allows the search bar to open anywhere.
        //  *      It does not place the search bar in its default location 
        //  *      down the right-hand column.
        //  * - Also when ON, HTML authors who add scrollbars and resize handles
        //  *      are guaranteed that users will not be allowed to resize
        //  *      the dialog.
        //  *   (Some versions of IE3 sample dialogs recommend "resizable=1" to
        //  *      warn users that the dialog must be resizable.  The coding
        //  *      practice is unnecessary for IE5 when using this flag.
        //  * - When OFF, HTML authors who add scrollbars and resize handles
        //  *      will find that users can resize the window within the
        //  *      limits set by the HTML author.
        //  *======================================================================*/
        ///  #define WININFO_DIALOG              TEXT("dialog")
        /// 
        /// </summary>
        DIALOG = 1,
        /// <summary>
        /// =================================================================
        ///  * DISABLE-HELP-MENU
        ///  *
        ///  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        ///  * If ON (yes or 1) the Help menu is suppressed for windows that
        ///  * do not have a status bar or toolbar buttons.  
        ///  *=================================================================*/
        /// #define WININFO_NOHELPMENU          TEXT("disable-help-menu")
        /// </summary>
        DISABLE_HELP_MENU = 2,
        /// <summary>
        /// =================================================================
        /// *  NO 3D OUTER BORDER
        /// *
        /// *  This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// *
        /// * When ON, select window.open html keywords suppress the
        /// * outer embossed rectangle.
        /// * The three keywords are...
        /// *><unknown keyword>
        /// * ~ no3dborder
        /// * ~ scroll=no/off/0   (case insensitive)
        /// * ~ resizeable=no/off/0 (case insensitive)
        /// *
        /// * When OFF, all three keywords are ignored and HTML authors
        /// * can still pop up MSHTML windows with the original embossed border.
        /// *
        /// * Independently, HTML authors can still suppress inner borders
        /// * on MSHTML pop-up windows using other html keywords.
        /// *
        /// * Note - This change is also implimented for IE5 and Athena without the feature flag
        /// * It is not developed for the newer K2 releases
        /// *
        /// *=================================================================*/
        /// #define WININFO_NO3DBORDER          TEXT("no3dborder")
        /// </summary>
        NO3DBORDER = 4,
        /// <summary>
        /// =================================================================
        ///  * scroll and scrolling
        ///  *
        ///  * These keywords must be followed by "=yes", "=no", "=1" or "=0"
        ///  *
        ///  * This is part of the window.open feature, but is also used
        ///  * for the html attributes to the <frame> elements.
        ///  *
        ///  *=======================================*/
        ///  #define WININFO_SCROLL      "scroll"       /* window.open*/
        ///  #define WININFO_SCROLLING   "scrolling"    /* <frame> html */
        /// </summary>
        SCROLL_NO = 8,
        /// <summary>
        /// =================================================================
        ///  * DISABLE SCRIPT INACTIVE
        ///  *
        ///  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        ///  * If ON then script is not allowed to run in a webdoc when
        ///  *  the document is "behind" another application's window
        ///  *
        ///  * When OFF, a webdoc behind another applications window
        ///  * will run it's script code
        ///  *
        ///  *=================================================================*/
        /// #define WININFO_NOSCRIPTINACTIVE          TEXT("disable-script-inactive")
        /// 
        /// </summary>
        DISABLE_SCRIPT_INACTIVE = 0x10,//16
        /// <summary>
        /// =================================================================
        ///  * OpenNewWin
        ///  *
        ///  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        ///  * If ON (yes or 1) the Browser is hosted in a process separate
        ///  * from that of the container.  New windows open in a new Process.
        ///  *
        ///  *=================================================================*/
        /// #define WININFO_OPENNEWWIN          TEXT("opennewwin")
        /// </summary>
        OPENNEWWIN = 0x20,//32
        /// <summary>
        /// =================================================================
        ///  * DISABLE_OFFSCREEN
        ///  *
        ///  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        ///  * If ON (yes or 1) Offscreen scrolling is disabled in windowless mode.
        ///  *
        ///  *=================================================================*/
        /// #define DISABLE_OFFSCREEN          TEXT("disable-offscreen")
        /// </summary>
        DISABLE_OFFSCREEN = 0x40, //64
        /// <summary>
        /// =================================================================
        ///  * FLAT_SCROLLBAR
        ///  *
        ///  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        ///  * If ON (yes or 1) A window with a status bar will have small
        ///  * flat scrollbars instead of 3D deep scrollbars on its
        ///  * right-hand side.
        ///  *
        ///  *=================================================================*/
        /// #define WININFO_FLAT_SCROLLBAR      TEXT("flat-scrollbar")
        /// </summary>
        FLAT_SCROLLBAR = 0x80,//128
        /// <summary>
        /// =================================================================
        /// * DIV_BLOCKDEFAULT
        /// *
        /// * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// *
        /// * When ON, introduces new style tags which can define the 
        /// * default margin/spacing for an HTML object.
        /// *
        /// * Note - This change is also implemented for IE5 and Athena without the feature flag
        /// * It is not developed for the newer K2 releases
        /// *
        /// *=================================================================*/
        /// #define WININFO_DIV_BLOCKDEFAULT     TEXT("div-blockdefault")
        /// 
        /// </summary>
        DIV_BLOCKDEFAULT = 0x100,//256
        /// <summary>
        /// =================================================================
        /// * ActivateClientHit
        /// *
        /// * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// * If ON (yes or 1) then activate the window when client area is hit.
        /// *=================================================================
        /// #define WININFO_ACTIVATECLIENTHIT          TEXT("activateclienthit")
        /// </summary>
        ACTIVATE_CLIENTHIT_ONLY = 0x200,//512
        /// <summary>
        /// =================================================================
        /// * OverrideBehaviorFactory
        /// *
        /// * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// * If ON(yes or 1) the mshtml will delegate process to the host.
        /// *=================================================================
        /// #define WININFO_OVERRIDEBEHAVIORFACTORY   TEXT("overridebehaviorfactory")
        /// </summary>
        OVERRIDEBEHAVIORFACTORY = 0x400,//1024
        /// <summary>
        /// =================================================================
        ///  * CodepageLinkedFonts
        ///  *
        ///  * This keyword must be followed by "=yes", "=no", "=1" or "=0"
        ///  * If ON (yes or 1) Multicodepage document can choose its
        ///  * default font based on codepage-specific font map.
        ///  *=================================================================*/
        /// #define WININFO_CODEPAGELINKEDFONTS    TEXT("codepagelinkedfonts")
        /// </summary>
        CODEPAGELINKEDFONTS = 0x800,//2048
        /// <summary>
        /// URL_ENCODING_DISABLE_UTF8
        /// This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        URL_ENCODING_DISABLE_UTF8 = 0x1000,//4096
        /// <summary>
        /// URL_ENCODING_ENABLE_UTF8
        /// This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        URL_ENCODING_ENABLE_UTF8 = 0x2000,//8192
        /// <summary>
        /// ENABLE_FORMS_AUTOCOMPLETE
        /// This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        ENABLE_FORMS_AUTOCOMPLETE = 0x4000, //16384
        /// <summary>
        /// ENABLE_INPLACE_NAVIGATION
        /// This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        ENABLE_INPLACE_NAVIGATION = 0x10000, //65536
        /// <summary>
        /// IME_ENABLE_RECONVERSION
        /// This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        IME_ENABLE_RECONVERSION = 0x20000,//131072
        /// <summary>
        /// THEME
        /// This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        THEME = 0x40000,//262144
        /// <summary>
        /// NOTHEME
        ///This keyword must be followed by "=yes", "=no", "=1" or "=0"
        /// </summary>
        NOTHEME = 0x80000,//524288
        /// <summary>
        /// NOPICS
        /// </summary>
        NOPICS = 0x100000,//1048576
        /// <summary>
        /// NO3DOUTERBORDER
        /// </summary>
        NO3DOUTERBORDER = 0x200000,//2097152
        /// <summary>
        /// DISABLE_EDIT_NS_FIXUP
        /// </summary>
        DISABLE_EDIT_NS_FIXUP = 0x400000,//4194304
        /// <summary>
        /// LOCAL_MACHINE_ACCESS_CHECK
        /// </summary>
        LOCAL_MACHINE_ACCESS_CHECK = 0x800000,//8388608
        /// <summary>
        /// DISABLE_UNTRUSTEDPROTOCOL
        /// </summary>
        DISABLE_UNTRUSTEDPROTOCOL = 0x1000000,//16777216
        /// <summary>
        /// HOST_NAVIGATES
        /// </summary>
        HOST_NAVIGATES = 0x2000000,//33554432
        /// <summary>
        /// ENABLE_REDIRECT_NOTIFICATION
        /// </summary>
        ENABLE_REDIRECT_NOTIFICATION = 0x4000000,//67108864
        /// <summary>
        /// USE_WINDOWLESS_SELECTCONTROL
        /// </summary>
        USE_WINDOWLESS_SELECTCONTROL = 0x8000000,//134217728
        /// <summary>
        /// USE_WINDOWED_SELECTCONTROL
        /// </summary>
        USE_WINDOWED_SELECTCONTROL = 0x10000000,//268435456
        /// <summary>
        /// ENABLE_ACTIVEX_INACTIVATE_MODE
        /// </summary>
        ENABLE_ACTIVEX_INACTIVATE_MODE = 0x20000000, //536870912
        /// <summary>
        /// DPI_AWARE
        /// Version 8 enable DPI awareness in IE.
        /// </summary>
        DPI_AWARE = 0x40000000 //1073741824
    }
}
