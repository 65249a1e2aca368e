/*
 * Categories for listed cloud items: a folder, specific document kinds, other supported files, or
 * unsupported.
 */
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ViewModel.SignInMode
{
    public enum CloudShareFileType
    {
        FOLDER,
        TXT,
        IMAGE,
        EXCEL,
        WORD,
        PPT,
        PDF,
        OTHERSUPPORTED,
        UNSUPPORTED
    }
}
