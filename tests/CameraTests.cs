/*
 * Puts a camera through InitCamera and its setters, then reads back its axes, eye, target and
 * distance. Each step's expected values follow from the step before. The target starts at the
 * origin with the eye 10 away. The eye stays at target plus distance along axis Z, and every check
 * follows that rule.
 */
using Xunit;

public unsafe class CameraTests
{
    private const float QuarterTurn = 1.5707964f;

    [Fact]
    public void TurnZoomAndTranslate()
    {
        Camera camera;
        Vector3D v;
        Module1.InitCamera(&camera);

        Module1.SetYaw(&camera, QuarterTurn);
        Near.Equal(new[] { 1.0f, 0.0f, 0.0f }, Module1.GetAxisZ(&camera, &v));
        Near.Equal(new[] { 10.0f, 0.0f, 0.0f }, Module1.GetPosition(&camera, &v));

        Module1.RotatePitch(&camera, QuarterTurn);
        Near.Equal(new[] { 0.0f, 1.0f, 0.0f }, Module1.GetAxisZ(&camera, &v));

        Module1.Zoom(&camera, 4.0f);
        // Zooming by 4 brings the distance from 10 down to 6, so the eye is 6 along the new Z axis
        // (0, 1, 0).
        Assert.Equal(6.0f, Module1.GetDistance(&camera), 5);
        Near.Equal(new[] { 0.0f, 6.0f, 0.0f }, Module1.GetPosition(&camera, &v));

        Module1.InitVector3D(&v, 1.0f, 2.0f, 3.0f);
        // The target and the eye move together: the target goes from (0, 0, 0) to (1, 2, 3), and
        // the eye from (0, 6, 0) to (1, 8, 3).
        Module1.Translate(&camera, &v);
        Near.Equal(new[] { 1.0f, 8.0f, 3.0f }, Module1.GetPosition(&camera, &v));
        Near.Equal(new[] { 1.0f, 2.0f, 3.0f }, Module1.GetTarget(&camera, &v));

        // With both angles at zero, axis Z is (0, 0, 1), so the eye is (1, 2, 3) plus 6 along Z:
        // (1, 2, 9). The zoomed distance is kept.
        Module1.SetYaw(&camera, 0.0f);
        Module1.SetPitch(&camera, 0.0f);
        Near.Equal(new[] { 1.0f, 2.0f, 9.0f }, Module1.GetPosition(&camera, &v));
        Assert.Equal(6.0f, Module1.GetDistance(&camera), 5);
    }

    [Fact]
    public void RotatePitchStopsAtEitherLimit()
    {
        Camera camera;
        Module1.InitCamera(&camera);

        // A turn of +2 ends exactly at the lower limit −1, and a turn of −5 ends exactly at the
        // upper limit 1, so the pitch is clamped to the range.
        Module1.RotatePitch(&camera, 2.0f, -1.0f, 1.0f);
        Assert.Equal(-1.0f, Module1.GetPitch(&camera));

        Module1.RotatePitch(&camera, -5.0f, -1.0f, 1.0f);
        Assert.Equal(1.0f, Module1.GetPitch(&camera));
    }

    [Fact]
    public void GetUpFollowsTheYAxisUnlessFixedAndGetBaseAxisOutsideTheAxesIsZero()
    {
        Camera camera;
        Vector3D v;
        Module1.InitCamera(&camera);
        Module1.SetPitch(&camera, QuarterTurn);

        // After a quarter turn of pitch, the Y axis is (0, 0, 1) and GetUp follows it. With the
        // flag set, GetUp gives (0, 1, 0) instead.
        Near.Equal(new[] { 0.0f, 0.0f, 1.0f }, Module1.GetUp(&camera, &v));
        Module1.SetFixedUp(&camera, true);
        Near.Equal(new[] { 0.0f, 1.0f, 0.0f }, Module1.GetUp(&camera, &v));

        // The flag leaves GetBaseAxis alone: index 1 still gives the turned Y axis, while index 3,
        // past the three axes, gives zero.
        Near.Equal(new[] { 0.0f, 0.0f, 1.0f }, Module1.GetBaseAxis(&camera, &v, 1));
        Near.Equal(new[] { 0.0f, 0.0f, 0.0f }, Module1.GetBaseAxis(&camera, &v, 3));
    }
}
