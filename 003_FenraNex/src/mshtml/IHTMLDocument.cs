namespace mshtml
{
    using System.Runtime.InteropServices;

    // The base interface of IHTMLDocument2 (MSHTML); nothing calls its members.
    [ComImport, Guid("626FC520-A41E-11CF-A731-00A0C9082637"), TypeIdentifier]
    public interface IHTMLDocument
    {
    }
}
