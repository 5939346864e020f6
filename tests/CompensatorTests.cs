/*
 * xUnit tests that drive Compensator through Initialize, Update, Apply and Dispose, all sharing
 * one one-pixel image.
 */
using System;
using CalmeTor;
using Xunit;

public class CompensatorTests
{
    static readonly Image img = new Image(new byte[] { 1 });

    [Fact]
    public void UpdateMeasuresDriftAndApplyRemovesIt()
    {
        using var c = new Compensator();
        c.Initialize(new PointMap(new float[] { 0, 0, 1 }), img, CompensatorMarkerType.Circle);
        var xyz = new float[] { 0, 0, 1.5f };
        var pm = new PointMap(xyz);
        // Z moves from 1 to 1.5 mm, so a drift of 0.5 mm reads as 500 µm.
        Assert.Equal(500, c.Update(pm, img));
        c.Apply(pm);
        // Apply is expected to write through the pinned array, which brings Z back to 1.
        Assert.Equal(1, xyz[2]);
    }

    [Fact]
    public void ErrorsThrowWithTheirCodes()
    {
        var c = new Compensator();
        // Zero floats give a zero-point map, which must be rejected as an argument error.
        Assert.Throws<ArgumentNullException>(() => c.Initialize(new PointMap(new float[0]), img, CompensatorMarkerType.Circle));
        c.Initialize(new PointMap(new float[3]), img, CompensatorMarkerType.Circle);
        var e = Assert.Throws<InvalidOperationException>(() => c.Update(new PointMap(new float[6]), img));
        Assert.Contains("code 2", e.Message);
        c.Dispose();
        // A second Dispose must not throw.
        c.Dispose();
        Assert.False(c.IsValid);
        e = Assert.Throws<InvalidOperationException>(() => c.Apply(new PointMap(new float[3])));
        Assert.Contains("code 1", e.Message);
    }
}
