/*
 * Checks the 2D and 3D vector helpers against small hand-worked values. Add, Subtract, Divide and
 * MultiplyScalar write into the result argument and return it, while Normalize works in place.
 */
using Xunit;

public unsafe class VectorTests
{
    [Fact]
    public void Vector2DArithmeticLengthAndNormalize()
    {
        Vector2D a, b, result;
        Module1.InitVector2D(&a, 3.0f, 4.0f);
        Module1.InitVector2D(&b, 1.0f, -2.0f);

        Near.Equal(new[] { 4.0f, 2.0f }, Module1.Add(&a, &result, &b));
        // Subtract is a − b, giving (3 − 1, 4 + 2). Dot is 3 − 8 = −5, and the 3-4-5 length gives
        // (0.6, 0.8) once normalised.
        Near.Equal(new[] { 2.0f, 6.0f }, Module1.Subtract(&a, &result, &b));
        Near.Equal(new[] { 1.5f, 2.0f }, Module1.Divide(&a, &result, 2.0f));
        Assert.Equal(-5.0f, Module1.Dot(&a, &b));
        Assert.Equal(5.0f, Module1.Length(&a));

        Module1.Normalize(&a);
        Near.Equal(new[] { 0.6f, 0.8f }, &a);
    }

    [Fact]
    public void Vector3DArithmeticLengthAndNormalize()
    {
        Vector3D a, b, result;
        Module1.InitVector3D(&a, 2.0f, 3.0f, 6.0f);
        Module1.InitVector3D(&b, 1.0f, -1.0f, 2.0f);

        Near.Equal(new[] { 3.0f, 2.0f, 8.0f }, Module1.Add(&a, &result, &b));
        Near.Equal(new[] { 1.0f, 4.0f, 4.0f }, Module1.Subtract(&a, &result, &b));
        // MultiplyScalar takes the result first, then the scalar, then the source.
        Near.Equal(new[] { -2.0f, 2.0f, -4.0f }, Module1.MultiplyScalar(&result, -2.0f, &b));
        // Dot is 2 − 3 + 12 = 11, and (2, 3, 6) has length 7.
        Assert.Equal(11.0f, Module1.Dot(&a, &b));
        Assert.Equal(7.0f, Module1.Length(&a));

        Module1.Normalize(&a);
        Near.Equal(new[] { 2.0f / 7.0f, 3.0f / 7.0f, 6.0f / 7.0f }, &a);
    }

    [Fact]
    public void AngleInRadiansIsZeroWhereTheAngleIsNotANumber()
    {
        Vector3D x, y, zero;
        Module1.InitVector3D(&x, 2.0f, 0.0f, 0.0f);
        Module1.InitVector3D(&y, 0.0f, 0.5f, 0.0f);
        Module1.InitVector3D(&zero);

        // The two vectors are at right angles, so the angle is a quarter turn despite their
        // lengths of 2 and 0.5. Against the zero vector the angle has no value, and exactly 0
        // comes back.
        Assert.Equal(1.5707964f, Module1.AngleInRadians(&x, &y), 5);
        Assert.Equal(0.0f, Module1.AngleInRadians(&x, &zero));
    }
}
