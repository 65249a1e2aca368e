using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ServiceEngine
{
    public class SqliteLock : IDisposable
    {
        private const short WAIT_TIME = 10;

        // One locker guards all the dictionaries: each wait reads the write and the read side together.
        private static readonly object writeLocker = new object();
        private static readonly object readLocker = writeLocker;

        private static Dictionary<string, int> _dbWriteThreadIdDict = new Dictionary<string, int>();
        // Enter counts by database and thread: several threads read one database, and one thread may lock several.
        private static Dictionary<(string, int), int> _writeEnterCountDict = new Dictionary<(string, int), int>();
        private static Dictionary<(string, int), int> _readEnterCountDict = new Dictionary<(string, int), int>();

        #region Constructors

        private SqliteLock()
        {
        }

        public SqliteLock(string connString)
        {
            _connString = connString;
        }
        #endregion

        private readonly string _connString;

        public void AcquireWriteLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (writeLocker)
            {
                while (_dbWriteThreadIdDict.ContainsKey(_connString) && _dbWriteThreadIdDict[_connString] != threadId ||
                    _readEnterCountDict.Keys.Any(key => key.Item1 == _connString && key.Item2 != threadId))  // its has write flow or read flow in different thread, release the flow
                {
                    Monitor.Wait(writeLocker, WAIT_TIME);
                }

                if (!_dbWriteThreadIdDict.ContainsKey(_connString))
                {
                    _dbWriteThreadIdDict.Add(_connString, threadId);
                    _writeEnterCountDict.Add((_connString, threadId), 1);
                    LogManager.Info("ThreadID: {0} get write key", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    _writeEnterCountDict[(_connString, threadId)]++;
                    LogManager.Info("ThreadID: {0} get write key, Count : {1}", Thread.CurrentThread.ManagedThreadId.ToString(), _writeEnterCountDict[(_connString, threadId)]);
                }
            }


        }

        public void AcquireReadLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (readLocker)
            {
                while (_dbWriteThreadIdDict.ContainsKey(_connString) && _dbWriteThreadIdDict[_connString] != threadId)  // its has write flow in different thread, release the flow
                {
                    Monitor.Wait(readLocker, WAIT_TIME);
                }

                if (!_readEnterCountDict.ContainsKey((_connString, threadId)))
                {
                    _readEnterCountDict.Add((_connString, threadId), 1);
                    LogManager.Info("ThreadID: {0} get read key", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    _readEnterCountDict[(_connString, threadId)]++;
                    LogManager.Info("ThreadID: {0} get read key, Count : {1}", Thread.CurrentThread.ManagedThreadId.ToString(), _readEnterCountDict[(_connString, threadId)]);
                }
            }


        }

        public void ReleaseWriteLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (writeLocker)
            {
                if (_writeEnterCountDict.ContainsKey((_connString, threadId)) && _writeEnterCountDict[(_connString, threadId)] == 1)
                {
                    _dbWriteThreadIdDict.Remove(_connString);
                    _writeEnterCountDict.Remove((_connString, threadId));
                    LogManager.Info("ThreadID: {0} release write key", threadId);
                }
                else if (_writeEnterCountDict.ContainsKey((_connString, threadId)))
                {
                    _writeEnterCountDict[(_connString, threadId)]--;
                    LogManager.Info("ThreadID: {0} decrease write enter count to: {1}", threadId, _writeEnterCountDict[(_connString, threadId)]);
                }
            }
        }

        public void ReleaseReadLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (readLocker)
            {
                if (_readEnterCountDict.ContainsKey((_connString, threadId)) && _readEnterCountDict[(_connString, threadId)] == 1)
                {
                    _readEnterCountDict.Remove((_connString, threadId));
                    LogManager.Info("ThreadID: {0} release read key", threadId);
                }
                else if (_readEnterCountDict.ContainsKey((_connString, threadId)))
                {
                    _readEnterCountDict[(_connString, threadId)]--;
                    LogManager.Info("ThreadID: {0} decrease read enter count to: {1}", threadId, _readEnterCountDict[(_connString, threadId)]);
                }
            }
        }

        public void Dispose()
        {
            ReleaseReadLock();
            ReleaseWriteLock();
        }
    }
}
