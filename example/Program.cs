/*
 * Prints camera and matrix values computed through Module1, then renders the gizmos into a square
 * RGBA buffer and saves it as a binary PPM. Main drives everything: the camera and matrix results
 * go only to the console, while the drawing runs inside OffscreenView.Render and the returned
 * pixels are flipped and stripped of alpha while being written. Place wraps each gizmo in the same
 * tilt and a per-gizmo colour.
 */
using System;
using System.IO;
using System.Text;

// Uses Module1 as the editor does: turns and zooms a camera, builds a matrix, and draws the
// manipulator gizmos off screen into the PPM file named on the command line.
internal static unsafe class Program
{
    private const int Size = 256;

    /// <summary>
    /// Formats the first three floats that GetData exposes for the vector.
    /// </summary>
    private static string Text(Vector3D* v)
    {
        float* data = Module1.GetData(v);
        return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", data[0], data[1], data[2]);
    }

    /// <summary>
    /// The push and pop undo this gizmo's translate and two rotations, so each Place starts from
    /// the matrix Render set up instead of piling onto the previous one.
    /// </summary>
    private static void Place(float x, float y, float red, float green, float blue, Action draw)
    {
        Module1.glPushMatrix();
        Module1.glTranslatef(x, y, 0.0f);
        Module1.glRotatef(20.0f, 1.0f, 0.0f, 0.0f);
        Module1.glRotatef(-30.0f, 0.0f, 1.0f, 0.0f);
        Module1.glColor4f(red, green, blue, 0.8f);
        draw();
        Module1.glPopMatrix();
    }

    private static int Main(string[] args)
    {
        // With a wrong argument count, Main exits with code 2 and writes nothing.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Example.exe picture.ppm");
            return 2;
        }

        Camera camera;
        Vector3D v;
        Module1.InitCamera(&camera);
        Module1.RotateYaw(&camera, 0.5f);
        Module1.RotatePitch(&camera, 0.3f, -1.5f, 1.5f);
        Module1.Zoom(&camera, 2.5f);
        Console.WriteLine("camera distance {0:0.###}", Module1.GetDistance(&camera));
        // Each getter is handed the same &v, and its result is formatted at once, before the next
        // getter is given v.
        Console.WriteLine("camera eye {0}", Text(Module1.GetPosition(&camera, &v)));
        Console.WriteLine("camera axis X {0}", Text(Module1.GetAxisX(&camera, &v)));
        Console.WriteLine("camera axis Y {0}", Text(Module1.GetAxisY(&camera, &v)));
        Console.WriteLine("camera axis Z {0}", Text(Module1.GetAxisZ(&camera, &v)));

        Vector3D translate, angles, scale;
        Quaternion rotate;
        Matrix4x4 matrix;
        Module1.InitVector3D(&translate, 1.0f, 2.0f, 3.0f);
        Module1.InitVector3D(&angles, 0.0f, 0.0f, 0.5f);
        Module1.SetFromEulerAngles(&rotate, &angles);
        Module1.InitVector3D(&scale, 2.0f, 2.0f, 1.0f);
        Module1.InitMatrix(&matrix, &translate, &rotate, &scale);
        Console.WriteLine("matrix from translate, rotate and scale:");
        for (int row = 0; row < 4; ++row)
        {
            Console.WriteLine("  {0,7:0.###} {1,7:0.###} {2,7:0.###} {3,7:0.###}",
                Module1.M(&matrix, row, 0), Module1.M(&matrix, row, 1), Module1.M(&matrix, row, 2), Module1.M(&matrix, row, 3));
        }

        // Every drawing call runs inside Render, while its GL context is current.
        byte[] pixels = OffscreenView.Render(Size, () =>
        {
            Place(0.0f, 0.0f, 0.15f, 0.15f, 0.2f, () => Module1.DrawSelectionPlane(PlaneAxis.Y));
            Place(-0.65f, 0.45f, 1.0f, 0.3f, 0.3f, () => Module1.DrawLine(0.4f));
            Place(0.0f, 0.45f, 0.3f, 1.0f, 0.3f, () => Module1.DrawArrow(0.4f));
            Place(0.65f, 0.45f, 0.3f, 0.3f, 1.0f, () => Module1.DrawCubeArrow(0.4f));
            Place(-0.65f, -0.1f, 1.0f, 1.0f, 0.3f, () => Module1.DrawCenterCube(1.0f));
            Place(0.0f, -0.1f, 0.3f, 1.0f, 1.0f, () => Module1.DrawCircle(0.25f));
            Place(0.65f, -0.2f, 1.0f, 0.3f, 1.0f, () => Module1.DrawPlane(0.25f, 0.05f));
            Place(-0.65f, -0.65f, 1.0f, 0.6f, 0.2f, () => Module1.DrawSphere(0.2f, 12, 12));
            Place(0.0f, -0.8f, 0.9f, 0.9f, 0.9f, () => Module1.DrawCone(0.15f, 0.35f, 0.0f));
        });

        int drawn = 0;
        using (FileStream file = File.Create(args[0]))
        {
            byte[] header = Encoding.ASCII.GetBytes(string.Format("P6\n{0} {0}\n255\n", Size));
            file.Write(header, 0, header.Length);
            // Render returns rows bottom first, but PPM expects the top row first, so rows are
            // walked from Size - 1 down to 0.
            for (int row = Size - 1; row >= 0; --row)
            {
                for (int column = 0; column < Size; ++column)
                {
                    // Each pixel takes 4 bytes. For row 255 and column 0, i = (255 * 256 + 0) * 4
                    // = 261120, and only the three RGB bytes from there are written.
                    int i = (row * Size + column) * 4;
                    file.Write(pixels, i, 3);
                    // The background is cleared to black, so any nonzero RGB byte counts as a
                    // drawn pixel.
                    if (pixels[i] != 0 || pixels[i + 1] != 0 || pixels[i + 2] != 0)
                    {
                        ++drawn;
                    }
                }
            }
        }
        Console.WriteLine("{0} of {1} pixels drawn into {2}", drawn, Size * Size, args[0]);
        return 0;
    }
}
