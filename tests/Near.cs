using Xunit;

internal static unsafe class Near
{
    // Asserts that the floats from data on are the expected ones, to five places.
    internal static void Equal(float[] expected, void* data)
    {
        // Data must hold at least expected.Length floats.
        for (int i = 0; i < expected.Length; ++i)
        {
            Assert.Equal(expected[i], ((float*)data)[i], 5);
        }
    }
}
