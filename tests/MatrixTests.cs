/*
 * Checks the matrix helpers against hand-worked numbers. Elements are read either through M(row,
 * col) or as the 16 floats in memory order.
 */
using Xunit;

public unsafe class MatrixTests
{
    [Fact]
    public void InitMatrixFromTranslateRotateAndScale()
    {
        Vector3D translate, scale;
        Quaternion rotate;
        Matrix4x4 matrix;
        Module1.InitVector3D(&translate, 5.0f, 6.0f, 7.0f);
        Module1.InitQuaternion(&rotate, 0.0f, 0.0f, 0.70710677f, 0.70710677f);
        Module1.InitVector3D(&scale, 2.0f, 3.0f, 4.0f);

        // Expected is the turn times the scale, with the translation in the last column. A quarter
        // turn about Z sends scaled X (2) to row 1 and scaled Y (3) to −3 in row 0, while Z keeps
        // its 4.
        Module1.InitMatrix(&matrix, &translate, &rotate, &scale);

        float[,] expected =
        {
            { 0.0f, -3.0f, 0.0f, 5.0f },
            { 2.0f, 0.0f, 0.0f, 6.0f },
            { 0.0f, 0.0f, 4.0f, 7.0f },
            { 0.0f, 0.0f, 0.0f, 1.0f }
        };
        for (int row = 0; row < 4; ++row)
        {
            for (int col = 0; col < 4; ++col)
            {
                Assert.Equal(expected[row, col], Module1.M(&matrix, row, col), 5);
            }
        }
    }

    [Fact]
    public void MultiplyScalarScalesEveryElement()
    {
        Matrix4x4 matrix, result;
        Module1.InitMatrix(&matrix);
        Module1.SetTranslation(&matrix, 1.0f, 2.0f, 3.0f);

        // The result comes first, then the scalar, then the source. Every element is scaled,
        // including the translation in elements 12 to 14 and the 1 in element 15.
        Module1.MultiplyScalar(&result, -2.0f, &matrix);

        Near.Equal(new[] { -2.0f, 0.0f, 0.0f, 0.0f, 0.0f, -2.0f, 0.0f, 0.0f, 0.0f, 0.0f, -2.0f, 0.0f, -2.0f, -4.0f, -6.0f, -2.0f }, &result);
    }

    [Fact]
    public void Det3x3()
    {
        // Worked through: 1·(50−48) − 2·(40−42) + 3·(32−35) = 2 + 4 − 9 = −3.
        Assert.Equal(-3.0f, Module1.Det3x3(1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f, 10.0f));
    }

    [Fact]
    public void PlaneIntersectIsTheSignedDistanceAndIntersectAbsItsSize()
    {
        Plane plane;
        Vector3D below;
        Module1.InitVector3D((Vector3D*)&plane, 0.0f, 1.0f, 0.0f);
        ((float*)&plane)[3] = -2.0f;
        Module1.InitVector3D(&below, 5.0f, 1.0f, -3.0f);

        // Normal · point + d = 1 − 2 = −1, since the point is one unit below the plane y = 2.
        // IntersectAbs drops the sign.
        Assert.Equal(-1.0f, Module1.Intersect(&plane, &below));
        Assert.Equal(1.0f, Module1.IntersectAbs(&plane, &below));
    }
}
