using System;

namespace CalmeTor
{
    /// <summary>
    /// 8-bit grey image, one pixel a point; the native side copies it.
    /// </summary>
    public class Image
    {
        internal IntPtr m_handle;

        public Image(byte[] pixels)
        {
            m_handle = CalmeTor_DLL.Image_Create(pixels, pixels.Length);
        }

        public bool IsValid() => m_handle != IntPtr.Zero;
    }
}
