using System.Runtime.CompilerServices;

namespace cytaVio.Core.Sdk
{
    /// <summary>
    /// A native resource.
    /// </summary>
    public class ZNativeResource : System.IDisposable
	{
        // Member Data
        protected System.IntPtr _nativePtr;

        // API

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			Dispose(true);
			// Skips any finalizer a derived type declares, since disposal has already run.
			System.GC.SuppressFinalize(this);
		}

        /// <summary>
        /// The base frees nothing; derived wrappers override this to release the native handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Intentionally left blank.
        }

        /// <summary>
        /// Returns the pointer to the native resource.
        /// </summary>
        public System.IntPtr NativePtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nativePtr; }
        }
    }
} // namespace cytaVio.Core.Sdk
