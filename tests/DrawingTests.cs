using Xunit;

public unsafe class DrawingTests
{
    private const int Size = 64;

    // Whether the pixel at x, y (from -1 to 1 across the view) was drawn.
    private static bool Drawn(byte[] pixels, float x, float y)
    {
        // Maps -1..1 to 0..Size. A coordinate of 1 would give Size, one past the last column or
        // row, so callers stay below 1.
        int column = (int)((x + 1.0f) / 2.0f * Size);
        int row = (int)((y + 1.0f) / 2.0f * Size);
        // Each pixel has 4 bytes, and only its first one is tested.
        return pixels[(row * Size + column) * 4] != 0;
    }

    [Fact]
    public void CenterCubeAndCubeArrowCoverTheirCubes()
    {
        byte[] center = OffscreenView.Render(Size, () =>
        {
            Module1.glColor4f(1.0f, 1.0f, 1.0f, 1.0f);
            Module1.DrawCenterCube(2.0f);
        });
        // The cube is 0.4 across, on the origin.
        Assert.True(Drawn(center, 0.15f, 0.15f));
        Assert.True(Drawn(center, -0.15f, -0.15f));
        Assert.False(Drawn(center, -0.9f, -0.9f));

        byte[] arrow = OffscreenView.Render(Size, () =>
        {
            Module1.glColor3f(1.0f, 1.0f, 1.0f);
            // This moves the arrow back by its length of 10, which puts its cube on the origin of
            // the view.
            Module1.glTranslatef(0.0f, -10.0f, 0.0f);
            Module1.DrawCubeArrow(10.0f);
        });
        // The cube is 0.8 across, on the end of the arrow at the origin of the view.
        Assert.True(Drawn(arrow, 0.3f, 0.3f));
        Assert.True(Drawn(arrow, -0.3f, -0.3f));
        Assert.False(Drawn(arrow, 0.9f, 0.9f));
    }

    [Theory]
    [InlineData(0, 0.0f, 1.0f, 0.0f)]
    [InlineData(1, 1.0f, 0.0f, 0.0f)]
    [InlineData(2, 0.0f, 0.0f, 1.0f)]
    public void SelectionPlaneCoversTheViewFromTheSideItFaces(int axis, float x, float y, float z)
    {
        byte[] pixels = OffscreenView.Render(Size, () =>
        {
            Module1.glColor3f(1.0f, 1.0f, 1.0f);
            // Turns the plane a quarter turn about the given axis so that it faces the view.
            Module1.glRotatef(90.0f, x, y, z);
            Module1.DrawSelectionPlane((PlaneAxis)axis);
        });

        // Every pixel must be drawn, so the plane has to fill the whole view.
        for (int i = 0; i < Size * Size; ++i)
        {
            Assert.NotEqual(0, pixels[i * 4]);
        }
    }
}
