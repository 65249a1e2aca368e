using System;
using System.Collections.Generic;
using System.Threading;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ServiceEngine
{
    public class SqliteLock : IDisposable
    {
        private const short WAIT_TIME = 10;

        private static readonly object writeLocker = new object();
        private static readonly object readLocker = new object();

        private static Dictionary<string, int> _dbWriteThreadIdDict = new Dictionary<string, int>();
        private static Dictionary<int, int> _writeEnterCountDict = new Dictionary<int, int>();

        private static Dictionary<string, int> _dbReadThreadIdDict = new Dictionary<string, int>();
        private static Dictionary<int, int> _readEnterCountDict = new Dictionary<int, int>();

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
            while (_dbWriteThreadIdDict.ContainsKey(_connString) && _dbWriteThreadIdDict[_connString] != threadId ||
                _dbReadThreadIdDict.Count > 0 && (_dbReadThreadIdDict.Count != 1 || _dbReadThreadIdDict[_connString] != threadId))  // its has write flow or read flow in different thread, release the flow
            {
                Thread.Sleep(WAIT_TIME);
            }

            lock (writeLocker)
            {
                if (!_dbWriteThreadIdDict.ContainsKey(_connString))
                {
                    _dbWriteThreadIdDict.Add(_connString, threadId);
                    _writeEnterCountDict.Add(threadId, 1);
                    LogManager.Info("ThreadID: {0} get write key", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    _writeEnterCountDict[threadId]++;
                    LogManager.Info("ThreadID: {0} get write key, Count : {1}", Thread.CurrentThread.ManagedThreadId.ToString(), _writeEnterCountDict[threadId]);
                }
            }


        }

        public void AcquireReadLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            while (_dbWriteThreadIdDict.Count > 0 &&
                (_dbWriteThreadIdDict.Count != 1 || _dbWriteThreadIdDict[_connString] != threadId))  // its has write flow in different thread, release the flow
            {
                Thread.Sleep(WAIT_TIME);
            }

            lock (readLocker)
            {
                if (!_dbReadThreadIdDict.ContainsKey(_connString))
                {
                    _readEnterCountDict.Add(threadId, 1);
                    _dbReadThreadIdDict.Add(_connString, threadId);
                    LogManager.Info("ThreadID: {0} get read key", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    _readEnterCountDict[threadId]++;
                    LogManager.Info("ThreadID: {0} get read key, Count : {1}", Thread.CurrentThread.ManagedThreadId.ToString(), _readEnterCountDict[threadId]);
                }
            }


        }

        public void ReleaseWriteLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (writeLocker)
            {
                if (_dbWriteThreadIdDict.ContainsKey(_connString) && _writeEnterCountDict[threadId] == 1)
                {
                    _dbWriteThreadIdDict.Remove(_connString);
                    _writeEnterCountDict.Remove(threadId);
                    LogManager.Info("ThreadID: {0} release write key", threadId);
                }
                else if (_dbWriteThreadIdDict.ContainsKey(_connString))
                {
                    _writeEnterCountDict[threadId]--;
                    LogManager.Info("ThreadID: {0} decrease write enter count to: {1}", threadId, _writeEnterCountDict[threadId]);
                }
            }
        }

        public void ReleaseReadLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (readLocker)
            {
                if (_dbReadThreadIdDict.ContainsKey(_connString) && _readEnterCountDict[threadId] == 1)
                {
                    _dbReadThreadIdDict.Remove(_connString);
                    _readEnterCountDict.Remove(threadId);
                    LogManager.Info("ThreadID: {0} release read key", threadId);
                }
                else if (_dbReadThreadIdDict.ContainsKey(_connString))
                {
                    _readEnterCountDict[threadId]--;
                    LogManager.Info("ThreadID: {0} decrease read enter count to: {1}", threadId, _readEnterCountDict[threadId]);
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
