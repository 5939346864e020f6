namespace CalmeTor
{
    /// <summary>
    /// Marker seen in the reference image.
    /// </summary>
    public enum CompensatorMarkerType
    {
        Circle = 0,
        Checkerboard = 1
    }
}
