/*
 * Checks the quaternion product, its matrix, round trips through Euler angles, and slerp. Quarter
 * turns about one axis are built from two components of √½.
 */
using Xunit;

public unsafe class QuaternionTests
{
    private const float Half = 0.70710677f;

    [Fact]
    public void MultiplyTurnsByTheRightThenTheLeftAndToMatrixWritesTheTurn()
    {
        Quaternion aboutZ, aboutX, product;
        Matrix4x4 matrix;
        Module1.InitQuaternion(&aboutZ, 0.0f, 0.0f, Half, Half);
        Module1.InitQuaternion(&aboutX, Half, 0.0f, 0.0f, Half);
        // The arguments are left, output, right. The product applies the turn about X first: X
        // goes to X and then to Y, and Z goes to −Y and then to X.
        Module1.Multiply(&aboutZ, &product, &aboutX);
        Module1.InitMatrix(&matrix);

        // InitMatrix runs first, so all 16 compared floats start from known values.
        Module1.ToMatrix(&product, &matrix);

        // X turns to Y, Y to Z and Z to X: the columns of the matrix.
        Near.Equal(new[] { 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f }, &matrix);
    }

    [Theory]
    [InlineData(0.3f, 0.5f, 0.2f)]
    [InlineData(0.0f, 0.4f, 1.5707964f)]
    [InlineData(0.0f, 0.4f, -1.5707964f)]
    public void ToEulerAnglesGivesBackTheAnglesOfSetFromEulerAngles(float pitch, float yaw, float roll)
    {
        Vector3D angles, result;
        Quaternion q;
        Module1.InitVector3D(&angles, pitch, yaw, roll);

        // Angles go in as x = pitch, y = yaw and z = roll, and must come back to five places. This
        // includes roll at a quarter turn each way.
        Module1.SetFromEulerAngles(&q, &angles);
        Module1.ToEulerAngles(&q, &result);

        Near.Equal(new[] { pitch, yaw, roll }, &result);
    }

    [Fact]
    public void SlerpTurnsPartWayAndReturnsTheStartWhenThereIsNoAngle()
    {
        Quaternion identity, aboutZ, result;
        Module1.InitQuaternion(&identity);
        Module1.InitQuaternion(&aboutZ, 0.0f, 0.0f, Half, Half);

        // The arguments are start, output, fraction, end. Half of a quarter turn about Z is an
        // eighth turn: z = sin 22.5° and w = cos 22.5°.
        Module1.Slerp(&identity, &result, 0.5f, &aboutZ);
        Near.Equal(new[] { 0.0f, 0.0f, 0.38268343f, 0.9238795f }, &result);

        // When the start and end are the same there is no angle between them, and the start comes
        // back unchanged.
        Module1.Slerp(&identity, &result, 0.5f, &identity);
        Near.Equal(new[] { 0.0f, 0.0f, 0.0f, 1.0f }, &result);
    }
}
