using System;

namespace CalmeTor
{
    public class Compensator : IDisposable
    {
        // Property to access the native handle
        public CCompensatorHandle Handle { get; private set; }

        /// <summary>
        /// Constructor: Creates a new native compensator instance.
        /// </summary>
        public Compensator()
        {
            Handle = CalmeTor_DLL.Compensator_Create();
            // Create reports failure as a zero sid rather than by throwing.
            if (Handle.sid == IntPtr.Zero)
            {
                throw new InvalidOperationException("Failed to create compensator");
            }
        }

        /// <summary>
        /// Checks whether the native handle is valid.
        /// </summary>
        public bool IsValid => CalmeTor_DLL.Compensator_IsValid(Handle);

        /// <summary>
        /// Initialize with a reference point map, reference image, and marker type.
        /// </summary>
        public void Initialize(PointMap pmRef, Image imgRef, CompensatorMarkerType markerType)
        {
            if (!pmRef.IsValid())
                throw new ArgumentNullException(nameof(pmRef));
            if (!imgRef.IsValid())
                throw new ArgumentNullException(nameof(imgRef));

            // The marker type crosses as its underlying int value.
            int hr = CalmeTor_DLL.Compensator_Initialize(
                Handle,
                pmRef.m_handle,
                imgRef.m_handle,
                (int)markerType
            );

            // Any nonzero code counts as failure and is shown in the message.
            if (hr != 0)
            {
                throw new InvalidOperationException($"Compensator_Initialize failed with code {hr}");
            }
        }

        /// <summary>
        /// Update the compensator with a new point map and image, returning drift in microns.
        /// </summary>
        public double Update(PointMap pm, Image img)
        {
            double driftUM = 0.0;
            // driftUM is filled in by the native call; on a nonzero code this throws, so the
            // initial 0.0 is never returned.
            int hr = CalmeTor_DLL.Compensator_Update(
                Handle,
                pm.m_handle,
                img.m_handle,
                ref driftUM
            );

            if (hr != 0)
            {
                throw new InvalidOperationException($"Compensator_Update failed with code {hr}");
            }

            return driftUM;
        }

        /// <summary>
        /// Apply drift compensation to the given point map in-place.
        /// </summary>
        public void Apply(PointMap pm)
        {
            int hr = CalmeTor_DLL.Compensator_Apply(Handle, pm.m_handle);
            if (hr != 0)
            {
                throw new InvalidOperationException($"Compensator_Apply failed with code {hr}");
            }
        }

        /// <summary>
        /// Dispose the compensator, releasing native resources.
        /// </summary>
        public void Dispose()
        {
            // Destroy is called only while the native side still reports the handle as valid.
            if (IsValid)
            {
                CalmeTor_DLL.Compensator_Destroy(Handle);
                // Clearing the handle means any later call passes a default handle instead of the
                // destroyed one.
                Handle = default(CCompensatorHandle);
            }
            // An explicit Dispose has already released the engine, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        ~Compensator()
        {
            Dispose();
        }
    }
}
