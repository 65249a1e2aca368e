/*
 * Looks up a localized string by key across the application's language resource dictionaries.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;

namespace RealPresenceContent.Utilities
{
    class StringUtils
    {
        /// <summary>
        /// App.Lang is read once, when the type is first initialized. A later replacement of the
        /// collection is not seen here.
        /// </summary>
        private static Collection<ResourceDictionary> language = App.Lang;
        public static String GetString(String msgid)
        {
            Object result = null;

            if (language != null)
            {
                foreach (ResourceDictionary dic in language)
                {
                    // The scan does not stop at the first match, so the last dictionary holding
                    // msgid wins. A missing or non-string value yields null.
                    if (dic.Contains(msgid))
                    {
                        result = dic[msgid];
                    }
                }
            }
            return result as String;
        }
    }
}
