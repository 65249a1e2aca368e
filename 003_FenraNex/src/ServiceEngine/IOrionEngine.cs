/*
 * Internal contract for the orion account service: browser-based login and logout with matching
 * events, and location and device lookups returning a PholioError with JSON or an address through
 * out parameters. It also exposes account identifiers, cookies, URLs and an upgrade check.
 */
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.View;
using System;
using System.Net;
using System.Windows.Controls;

namespace RealPresenceContent.ServiceEngine
{
    interface IOrionEngine
    {
        WebBrowser Browser { get; set; }

        bool IsOrionLoginSuccess { get; set; }

        // It will be send when Orion account login success.
        event EventHandler<EventArgs> LoginSuccess;

        // It will be send when Orion account login fail.
        event EventHandler<LoginFailEventArgs> LoginFail;

        // It will be send when Orion account logout.
        event EventHandler<EventArgs> LogoutCompleted;
         
        PholioError SearchByLocationName(string locationName, out string jsonStr);

        /// <summary>
        /// PholioManager passes the locator as an eight-character zero-padded hex string.
        /// </summary>
        PholioError SearchByLocatorId(string locatorId, out string jsonStr);

        PholioError GetIpAddress(string masterDeviceId, out string ipv4Address);

        string StoreTidByMail(string mail);

        string CreateLoginURI();

        void Login();

        bool Logout();

        string GetUrl(string keyName);

        string Tid { get; }

        string Uuid { get; }

        string O365CallBack { get; }

        string accountMail { get; }

        CookieContainer GetCookie();

        string getAddResourceUrl();

        /// <summary>
        /// PholioManager fetches cloud storages and recent files only when this is true.
        /// </summary>
        bool IsOneDriveLinked();

        string GLOBLE_SERVICE_DIRECTORY { get; }

        bool CheckUpgrade(string productName, string currentVersion, out string jsonStr);
    }
}
