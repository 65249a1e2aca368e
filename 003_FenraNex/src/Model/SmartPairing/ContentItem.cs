/*
 * Describes one piece of shared content by a window handle string and a ContentType, defaulting to
 * an empty handle and CONTENT_TYPE_APPLICATION.
 */
using System;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.Model.SmartPairing
{
    public class ContentItem
    {
        private String _contentHwnd = "";
        public String ContentHwnd
        {
            get { return _contentHwnd; }
            set
            {
                if (_contentHwnd != value)
                {
                    _contentHwnd = value;
                }
            }
        }

        private ContentType _contentType = ContentType.CONTENT_TYPE_APPLICATION;
        public ContentType ContentType
        {
            get { return _contentType; }
            set
            {
                if (_contentType != value)
                {
                    _contentType = value;
                }
            }
        }

        /// <summary>
        /// Restores both fields to their initializer values, so a cleared item matches a newly
        /// constructed one.
        /// </summary>
        public void Clear()
        {
            _contentHwnd = "";
            _contentType = ContentType.CONTENT_TYPE_APPLICATION;
        }
    }
}
