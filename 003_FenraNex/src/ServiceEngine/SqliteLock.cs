/*
 * Gives threads in one process a reader/writer lock per database, and each thread can re-enter it.
 * All instances share static dictionaries keyed by the path given to the constructor. They record
 * which thread owns the write side and how often each thread has entered either side. The acquire
 * methods poll under one monitor until no other thread blocks them. Each acquire must be paired
 * with the matching release on the same thread, because entries are keyed by managed thread id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ServiceEngine
{
    public class SqliteLock : IDisposable
    {
        /// <summary>
        /// Milliseconds per Monitor.Wait. After each timeout the loop rechecks its condition, so a
        /// waiter notices a release within about this interval even if nothing pulses the monitor.
        /// </summary>
        private const short WAIT_TIME = 10;

        // One locker guards all the dictionaries: each wait reads the write and the read side together.
        private static readonly object writeLocker = new object();
        private static readonly object readLocker = writeLocker;

        /// <summary>
        /// Maps a database path to the managed thread id of the one thread that holds its write
        /// side.
        /// </summary>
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
            var key = (_connString, threadId);
            lock (writeLocker)
            {
                // A writer waits while another thread writes this database or any other thread
                // reads it. The caller's own reads do not block it, so a thread holding a read can
                // also take the write side.
                while (_dbWriteThreadIdDict.ContainsKey(_connString) && _dbWriteThreadIdDict[_connString] != threadId ||
                    _readEnterCountDict.Keys.Any(reader => reader.Item1 == _connString && reader.Item2 != threadId))  // its has write flow or read flow in different thread, release the flow
                {
                    Monitor.Wait(writeLocker, WAIT_TIME);
                }

                // After the wait, an existing entry can only belong to this thread, so it counts
                // up from 1 to 2 and so on. Each release counts down by one.
                if (!_dbWriteThreadIdDict.ContainsKey(_connString))
                {
                    _dbWriteThreadIdDict.Add(_connString, threadId);
                    _writeEnterCountDict.Add(key, 1);
                    LogManager.Info("ThreadID: {0} get write key", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    _writeEnterCountDict[key]++;
                    LogManager.Info("ThreadID: {0} get write key, Count : {1}", Thread.CurrentThread.ManagedThreadId.ToString(), _writeEnterCountDict[key]);
                }
            }


        }

        public void AcquireReadLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            var key = (_connString, threadId);
            lock (readLocker)
            {
                // Readers wait only for a writer on another thread. Several threads may read at
                // once, and the writing thread may read as well.
                while (_dbWriteThreadIdDict.ContainsKey(_connString) && _dbWriteThreadIdDict[_connString] != threadId)  // its has write flow in different thread, release the flow
                {
                    Monitor.Wait(readLocker, WAIT_TIME);
                }

                if (!_readEnterCountDict.ContainsKey(key))
                {
                    _readEnterCountDict.Add(key, 1);
                    LogManager.Info("ThreadID: {0} get read key", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    _readEnterCountDict[key]++;
                    LogManager.Info("ThreadID: {0} get read key, Count : {1}", Thread.CurrentThread.ManagedThreadId.ToString(), _readEnterCountDict[key]);
                }
            }


        }

        public void ReleaseWriteLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            var key = (_connString, threadId);
            lock (writeLocker)
            {
                // The write side is freed only when the count is 1. A higher count is decremented,
                // and a thread with no entry changes nothing.
                if (_writeEnterCountDict.ContainsKey(key) && _writeEnterCountDict[key] == 1)
                {
                    _dbWriteThreadIdDict.Remove(_connString);
                    _writeEnterCountDict.Remove(key);
                    LogManager.Info("ThreadID: {0} release write key", threadId);
                }
                else if (_writeEnterCountDict.ContainsKey(key))
                {
                    _writeEnterCountDict[key]--;
                    LogManager.Info("ThreadID: {0} decrease write enter count to: {1}", threadId, _writeEnterCountDict[key]);
                }
            }
        }

        public void ReleaseReadLock()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            var key = (_connString, threadId);
            lock (readLocker)
            {
                if (_readEnterCountDict.ContainsKey(key) && _readEnterCountDict[key] == 1)
                {
                    _readEnterCountDict.Remove(key);
                    LogManager.Info("ThreadID: {0} release read key", threadId);
                }
                else if (_readEnterCountDict.ContainsKey(key))
                {
                    _readEnterCountDict[key]--;
                    LogManager.Info("ThreadID: {0} decrease read enter count to: {1}", threadId, _readEnterCountDict[key]);
                }
            }
        }

        /// <summary>
        /// Drops one read level and one write level of the calling thread, each only if that thread
        /// holds it.
        /// </summary>
        public void Dispose()
        {
            ReleaseReadLock();
            ReleaseWriteLock();
        }
    }
}
