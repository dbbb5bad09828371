// Replacement for Microsoft.Xna.Framework.Storage, the console's storage device, which no
// package serves. There is one device, the disk: a container is a folder named after it under
// the user's local application data, and its files are read and written for real. The selector
// picks that device and completes at once. Only the members that the game calls are here.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        private StorageDevice()
        {
        }

        /// <summary>
        /// The disk is always there.
        /// </summary>
        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// There is no selector to show: the disk is picked and the callback runs before this
        /// returns.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                                          Environment.SpecialFolderOption.Create),
                displayName);
            Directory.CreateDirectory(folder);
            return Complete(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }

        private static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(value, state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        /// <summary>
        /// Every operation here finishes before its Begin call returns, so its wait handle is
        /// already signalled.
        /// </summary>
        private sealed class CompletedResult : IAsyncResult
        {
            private readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

            public CompletedResult(object value, object state)
            {
                Value = value;
                AsyncState = state;
            }

            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    /// <summary>
    /// A folder on disk. Disposing it only closes it; the files stay.
    /// </summary>
    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool IsDisposed { get; private set; }

        public bool FileExists(string file)
        {
            return File.Exists(PathOf(file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(PathOf(file), fileMode);
        }

        public void Dispose()
        {
            IsDisposed = true;
        }

        private string PathOf(string file)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("StorageContainer");
            }
            return Path.Combine(folder, file);
        }
    }
}
