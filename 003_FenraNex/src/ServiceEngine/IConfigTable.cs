/*
 * Key-value configuration store: read all entries, or update or insert one with an int result.
 */
using System.Collections.Generic;

namespace RealPresenceContent.ServiceEngine
{
    public interface IConfigTable
    {
        Dictionary<string, string> GetConfig();

        int UpdateConfig(string keyName, string value);

        int InsertConfig(string keyName, string value);
    }
}
