#:project ../src/CalmeTor.csproj
using CalmeTor;

// Two points drift 0.25 mm along Z; the compensator measures and removes it.
var img = new Image(new byte[] { 128, 128 });
using var c = new Compensator();
c.Initialize(new PointMap(new float[] { 0, 0, 100, 10, 0, 102 }), img, CompensatorMarkerType.Circle);
var xyz = new float[] { 0, 0, 100.25f, 10, 0, 102.25f };
var pm = new PointMap(xyz);
Console.WriteLine($"Drift: {c.Update(pm, img)} um");
c.Apply(pm);
Console.WriteLine(string.Join(", ", xyz));
