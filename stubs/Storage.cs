// Replacement for XNA's Microsoft.Xna.Framework.Storage, which MonoGame lacks. The selector
// completes at once with a connected device; a container is a folder of that name in
// MyCatVsZombies under the user's local application-data folder (XDG_DATA_HOME on Linux).
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    class CompletedResult : IAsyncResult
    {
        public CompletedResult(object asyncState, object value)
        {
            AsyncState = asyncState;
            Value = value;
        }

        public object Value { get; private set; }
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }

        public static IAsyncResult Complete(AsyncCallback callback, object state, object value)
        {
            CompletedResult result = new CompletedResult(state, value);
            if (callback != null) callback(result);
            return result;
        }
    }

    public sealed class StorageDevice
    {
        /// <summary>
        /// IsConnected is fixed at true in this stub, whereas XNA's StorageDevice.IsConnected
        /// reports whether the device is still attached.
        /// </summary>
        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return CompletedResult.Complete(callback, state, new StorageDevice());
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MyCatVsZombies");
            return CompletedResult.Complete(callback, state, new StorageContainer(Path.Combine(root, displayName)));
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        bool disposed;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        string PathOf(string file)
        {
            if (disposed) throw new ObjectDisposedException("StorageContainer");
            return Path.Combine(folder, file);
        }

        public bool FileExists(string file) { return File.Exists(PathOf(file)); }

        public void DeleteFile(string file) { File.Delete(PathOf(file)); }

        public Stream CreateFile(string file) { return File.Create(PathOf(file)); }

        public Stream OpenFile(string file, FileMode mode) { return File.Open(PathOf(file), mode); }

        public string[] GetFileNames()
        {
            string[] names = Directory.GetFiles(PathOf(""));
            for (int i = 0; i < names.Length; i++) names[i] = Path.GetFileName(names[i]);
            return names;
        }

        public void Dispose() { disposed = true; }
    }
}
