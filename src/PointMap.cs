using System;
using System.Runtime.InteropServices;

namespace CalmeTor
{
    /// <summary>
    /// Point map over the caller's pinned X, Y, Z triples in millimetres.
    /// </summary>
    public class PointMap
    {
        internal IntPtr m_handle;

        public PointMap(float[] xyz)
        {
            IntPtr p = GCHandle.Alloc(xyz, GCHandleType.Pinned).AddrOfPinnedObject();
            m_handle = CalmeTor_DLL.PointMap_Create(p, xyz.Length / 3);
        }

        public bool IsValid() => m_handle != IntPtr.Zero;
    }
}
