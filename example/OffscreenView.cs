using System;
using System.Runtime.InteropServices;

// The editor's GL view, off screen: an OSMesa context made current over a buffer of its own.
internal static unsafe class OffscreenView
{
    [DllImport("libOSMesa.so.8")]
    private static extern IntPtr OSMesaCreateContext(uint format, IntPtr sharelist);

    [DllImport("libOSMesa.so.8")]
    private static extern byte OSMesaMakeCurrent(IntPtr context, byte* buffer, uint type, int width, int height);

    [DllImport("libOSMesa.so.8")]
    private static extern void OSMesaDestroyContext(IntPtr context);

    // Clears a square view of size pixels to black, looks at -1 to 1 on each axis, runs draw
    // and returns the RGBA pixels, bottom row first.
    internal static byte[] Render(int size, Action draw)
    {
        byte[] pixels = new byte[size * size * 4];
        fixed (byte* buffer = pixels)
        {
            IntPtr context = OSMesaCreateContext(6408/*GL_RGBA*/, IntPtr.Zero);
            if (OSMesaMakeCurrent(context, buffer, 5121/*GL_UNSIGNED_BYTE*/, size, size) == 0)
            {
                throw new InvalidOperationException("OSMesa could not make a context current");
            }
            Module1.glClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            Module1.glClear(16384/*GL_COLOR_BUFFER_BIT*/);
            Module1.glMatrixMode(5889/*GL_PROJECTION*/);
            Module1.glLoadIdentity();
            Module1.glOrtho(-1.0, 1.0, -1.0, 1.0, -1.0, 1.0);
            Module1.glMatrixMode(5888/*GL_MODELVIEW*/);
            Module1.glLoadIdentity();
            draw();
            Module1.glFinish();
            OSMesaDestroyContext(context);
        }
        return pixels;
    }
}
