/*
 * Declares the native CalmeTor library's entry points. Compensator calls take the handle by value,
 * plus the raw pointers returned by PointMap_Create and Image_Create, and report status as an int.
 * Update also writes the drift into a caller's double.
 */
using System;
using System.Runtime.InteropServices;

namespace CalmeTor
{
    /// <summary>
    /// Native compensator handle, returned by value.
    /// </summary>
    public struct CCompensatorHandle
    {
        public IntPtr sid;
    }

    // Entry points of the native CalmeTor library.
    internal static class CalmeTor_DLL
    {
        /// <summary>
        /// Bare name: the runtime adds the platform's prefix and extension when it loads the
        /// library.
        /// </summary>
        const string Dll = "CalmeTor";

        [DllImport(Dll)] internal static extern CCompensatorHandle Compensator_Create();
        [DllImport(Dll)] internal static extern bool Compensator_IsValid(CCompensatorHandle h);
        [DllImport(Dll)] internal static extern int Compensator_Initialize(CCompensatorHandle h, IntPtr pm, IntPtr img, int markerType);
        /// <summary>
        /// driftUM is written back through the ref, in micrometres, as the tests check.
        /// </summary>
        [DllImport(Dll)] internal static extern int Compensator_Update(CCompensatorHandle h, IntPtr pm, IntPtr img, ref double driftUM);
        [DllImport(Dll)] internal static extern int Compensator_Apply(CCompensatorHandle h, IntPtr pm);
        [DllImport(Dll)] internal static extern void Compensator_Destroy(CCompensatorHandle h);
        [DllImport(Dll)] internal static extern IntPtr PointMap_Create(IntPtr xyz, int count);
        [DllImport(Dll)] internal static extern IntPtr Image_Create(byte[] pixels, int count);
    }
}
