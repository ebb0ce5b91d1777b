/// <summary>
/// Shape choice for detection checks: either a box or a sphere.
/// </summary>
public enum DetectionType
{
    Box,
    Sphere
}
