/*
 * Binds C runtime, OpenGL, GLU, GDI and Windows entry points, and builds on them static helpers
 * for immediate-mode drawing of gizmo shapes, an orbiting camera, and column-major matrix,
 * quaternion and 2D/3D vector math. The vector, quaternion, matrix and camera helpers work on raw
 * pointers to caller-owned memory. They read and write floats at fixed positions rather than
 * through fields, so the assumed layouts must match the structs they are cast from: packed floats
 * per vector or quaternion, sixteen per matrix, and fixed byte offsets in a camera. Camera setters
 * change the stored Euler angles and then call Update, which rebuilds the three axis vectors and
 * the eye position from the angles, the target and a stored offset point. The drawing helpers need
 * a current OpenGL context, emit geometry between glBegin and glEnd, and reset the line width to 1
 * or switch blending off before returning.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Math functions are imported from the C runtime with the Cdecl convention, while the OpenGL,
    /// GLU, GDI, user32 and kernel32 imports use StdCall, the convention those Windows libraries
    /// export; a mismatched convention would unbalance the stack in a 32-bit process. sin works in
    /// radians and double precision, and sinf below narrows the result to float.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double sin(double x);

    /// <summary>
    /// glEnable and glDisable toggle a capability such as GL_BLEND (3042); the drawing helpers
    /// below enable blending only around the geometry that needs it.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glEnable(uint cap);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glTranslatef(float x, float y, float z);

    /// <summary>
    /// glVertexPointer only records the address; OpenGL reads the vertex data when glDrawElements
    /// runs, so the memory must still be valid at that call, which DrawCube ensures by drawing from
    /// its own stack arrays.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glVertexPointer(int size, uint type, int stride, void* pointer);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLineWidth(float width);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glVertex3f(float x, float y, float z);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glScalef(float x, float y, float z);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glBlendFunc(uint sfactor, uint dfactor);

    /// <summary>
    /// glPushMatrix and glPopMatrix must be called in matched pairs on the same matrix stack;
    /// DrawCube and DrawCubeArrow wrap their local scale or translation in such a pair so it does
    /// not leak into later drawing.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPushMatrix();

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDisableClientState(uint array);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPopMatrix();

    /// <summary>
    /// glBegin opens a primitive batch that only glEnd closes; between them only vertex, normal,
    /// color and similar calls are allowed, so each drawing helper pairs every glBegin with a
    /// glEnd.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glBegin(uint mode);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDisable(uint cap);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glVertex3d(double x, double y, double z);

    /// <summary>
    /// glNormal3f sets the normal applied to the next vertex, so it must come before the matching
    /// glVertex call, as DrawSphere does.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glNormal3f(float x, float y, float z);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glEnd();

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double cos(double x);

    /// <summary>
    /// glDrawElements reads count indices of the given type and fetches vertices from the array set
    /// by glVertexPointer, which it only does while GL_VERTEX_ARRAY is enabled as a client state.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDrawElements(uint mode, int count, uint type, void* indices);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glEnableClientState(uint array);

    /// <summary>
    /// memcpy copies size bytes and does not handle overlapping buffers; InitMatrix uses it to copy
    /// the 64 bytes of sixteen floats.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memcpy(void* destination, void* source, uint size);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double fabs(double x);

    /// <summary>
    /// asin and acos return NaN when their argument lies outside -1 to 1, which is why Slerp clamps
    /// its dot product and AngleInRadians checks for NaN.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double asin(double x);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double acos(double x);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double sqrt(double x);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double atan2(double y, double x);

    /// <summary>
    /// _isnan returns nonzero when its argument is NaN and zero otherwise.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _isnan(double x);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* block);

    /// <summary>
    /// _strcmpi compares two null-terminated byte strings ignoring case and returns zero when they
    /// match, a negative or positive value otherwise.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _strcmpi(sbyte* string1, sbyte* string2);

    /// <summary>
    /// These externs carry no DllImport attribute; each Construct function takes the memory to
    /// initialize as its first argument and returns a pointer of the same type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern BulletWrapperHelper* BulletWrapperHelperConstruct(BulletWrapperHelper* helper);

    /// <summary>
    /// The result comes back as a one-byte native boolean (UnmanagedType.U1); fileName must point
    /// to a null-terminated byte string.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool BulletWrapperHelperLoad(BulletWrapperHelper* helper, sbyte* fileName);

    /// <summary>
    /// The at sign lets the C# keyword new serve as the method name; size is a byte count.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint size);

    /// <summary>
    /// glMultMatrixf and glLoadMatrixf read sixteen floats in column-major order, the same layout
    /// the Matrix4x4 helpers below use, so a GetData pointer can be passed straight through.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glMultMatrixf(float* m);

    /// <summary>
    /// glClipPlane reads four doubles a, b, c, d, transforms the plane by the current modelview
    /// matrix, and clips points where a*x + b*y + c*z + d is negative.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glClipPlane(uint plane, double* equation);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glColor4f(float red, float green, float blue, float alpha);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glRotatef(float angle, float x, float y, float z);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glColor3f(float red, float green, float blue);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPolygonMode(uint face, uint mode);

    /// <summary>
    /// rand returns a pseudo-random integer from 0 to RAND_MAX, 32767 in this runtime; without
    /// srand the sequence starts from the same fixed seed on every run.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int rand();

    /// <summary>
    /// glPolygonOffset shifts depth values by factor times the polygon's depth slope plus units
    /// times the smallest resolvable depth step, which keeps coplanar polygons from fighting in the
    /// depth test.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPolygonOffset(float factor, float units);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPointSize(float size);

    /// <summary>
    /// memmove_s handles overlapping buffers and returns zero on success; when count exceeds
    /// numberOfElements, the destination size in bytes, it returns an error code instead of
    /// copying.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int memmove_s(void* destination, uint numberOfElements, void* source, uint count);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glMaterialfv(uint face, uint pname, float* parameters);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLoadIdentity();

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glFlush();

    /// <summary>
    /// gluPickMatrix multiplies the current matrix so that only a width by height region around
    /// window point x, y fills the viewport; viewport must point to the four integers x, y, width,
    /// height as glGetIntegerv(GL_VIEWPORT) returns them.
    /// </summary>
    [DllImport("glu32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void gluPickMatrix(double x, double y, double width, double height, int* viewport);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glColor4fv(float* v);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glViewport(int x, int y, int width, int height);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glMatrixMode(uint mode);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLightModeli(uint pname, int param);

    /// <summary>
    /// glInitNames, glLoadName and glPushName fill the name stack used only in GL_SELECT render
    /// mode; glLoadName replaces the top entry, so at least one name must have been pushed first.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glInitNames();

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLoadName(uint name);

    /// <summary>
    /// On leaving GL_SELECT mode, glRenderMode returns the number of hit records written to the
    /// buffer given to glSelectBuffer, or a negative value if that buffer overflowed.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int glRenderMode(uint mode);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glRectf(float x1, float y1, float x2, float y2);

    /// <summary>
    /// GetDC, ChoosePixelFormat, SetPixelFormat, wglCreateContext and wglMakeCurrent are the
    /// Windows steps for attaching an OpenGL context to a window. A pixel format has to be set on
    /// the device context before a context can be created for it, and GL calls only take effect on
    /// the thread where that context is current.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HDC__* GetDC(HWND__* hWnd);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, void* pixels);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memset(void* destination, int value, uint size);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLoadMatrixf(float* m);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int wglMakeCurrent(HDC__* deviceContext, HGLRC__* renderingContext);

    /// <summary>
    /// GLboolean is one byte, hence the byte parameter; 0 stops depth writes and 1 restores them.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDepthMask(byte flag);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glShadeModel(uint mode);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPushName(uint name);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glFinish();

    [DllImport("glu32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glVertex3i(int x, int y, int z);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ChoosePixelFormat(HDC__* deviceContext, tagPIXELFORMATDESCRIPTOR* descriptor);

    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetPixelFormat(HDC__* deviceContext, int format, tagPIXELFORMATDESCRIPTOR* descriptor);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glGetDoublev(uint pname, double* parameters);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glClearColor(float red, float green, float blue, float alpha);

    /// <summary>
    /// SwapBuffers shows the back buffer of a double-buffered pixel format and returns nonzero on
    /// success.
    /// </summary>
    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SwapBuffers(HDC__* deviceContext);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glClear(uint mask);

    /// <summary>
    /// glSelectBuffer must be called before glRenderMode switches to GL_SELECT; size counts uint
    /// entries in buffer, and the buffer must stay allocated until selection mode ends.
    /// </summary>
    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glSelectBuffer(int size, uint* buffer);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDepthFunc(uint func);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HGLRC__* wglCreateContext(HDC__* deviceContext);

    /// <summary>
    /// gluUnProject maps window coordinates back to object space using column-major modelview and
    /// projection matrices and a viewport. It returns 1 on success and 0 when the combined matrix
    /// cannot be inverted, in which case objx, objy and objz should not be read.
    /// </summary>
    [DllImport("glu32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int gluUnProject(double winx, double winy, double winz, double* model, double* proj, int* view, double* objx, double* objy, double* objz);

    [DllImport("opengl32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glGetIntegerv(uint pname, int* parameters);

    /// <summary>
    /// The three components are passed by pointer rather than by value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern btVector3* BtVector3Construct(btVector3* vector, float* x, float* y, float* z);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void BtRigidBodyDestruct(btRigidBody* body);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void BtGjkEpaPenetrationDepthSolverDestruct(btGjkEpaPenetrationDepthSolver* solver);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void BtMinkowskiPenetrationDepthSolverDestruct(btMinkowskiPenetrationDepthSolver* solver);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern GIM_STANDARD_ALLOCATOR* GimStandardAllocatorConstruct(GIM_STANDARD_ALLOCATOR* allocator);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void GimStandardAllocatorDestruct(GIM_STANDARD_ALLOCATOR* allocator);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern btGImpactCollisionAlgorithm.CreateFunc* GImpactCreateFuncConstruct(btGImpactCollisionAlgorithm.CreateFunc* createFunc);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void GImpactCreateFuncDestruct(btGImpactCollisionAlgorithm.CreateFunc* createFunc);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* AllocateMemory(uint size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FreeMemory(void* pointer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* AllocateAlignedMemory(uint size, int alignment);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FreeAlignedMemory(void* pointer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern btClock* BtClockConstruct(btClock* clock);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void BtClockDestruct(btClock* clock);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CProfileNode* CProfileNodeConstruct(CProfileNode* profileNode, sbyte* name, CProfileNode* parent);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void CProfileNodeDestruct(CProfileNode* profileNode);

    /// <summary>
    /// Sleep suspends the calling thread for at least the given number of milliseconds; zero gives
    /// up the rest of the time slice.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);

    /// <summary>
    /// Pi in double precision; the drawing and Euler-angle code multiply by it in double and narrow
    /// to float afterwards.
    /// </summary>
    internal const double M_PI = 3.1415926535897931;

    /// <summary>
    /// The gap between 1 and the next larger float, 2 to the power -23; Slerp uses it as the angle
    /// below which two rotations count as identical.
    /// </summary>
    internal const float FLT_EPSILON = 1.1920929E-07f;

    /// <summary>
    /// This and the other f-suffixed wrappers call the double-precision C runtime function and
    /// narrow the result to float.
    /// </summary>
    internal static float cosf(float _X)
    {
        return (float)cos(_X);
    }

    internal static float sinf(float _X)
    {
        return (float)sin(_X);
    }

    /// <summary>
    /// Draws a sphere of the given radius centred at the origin with its poles on the z axis, as
    /// lats quad strips that each join two latitude rings of longs segments. Normals equal the
    /// vertex positions, so they have length radius and are unit length only when radius is 1.
    /// </summary>
    internal static void DrawSphere(float radius, int lats, int longs)
    {
        for (int i = 1; i <= lats; ++i)
        {
            // Latitude runs from -pi/2 at i = 1 up to +pi/2 at i = lats; for lats = 2 the first
            // band spans -pi/2 to 0 and the second 0 to pi/2. The sine gives the ring's height z
            // and the cosine its radius.
            float lat0 = (float)(M_PI * (-0.5 + (double)(i - 1) / lats));
            float z0 = radius * sinf(lat0);
            float zr0 = radius * cosf(lat0);

            float lat1 = (float)(M_PI * (-0.5 + (double)i / lats));
            float z1 = radius * sinf(lat1);
            float zr1 = radius * cosf(lat1);

            glBegin(8/*GL_QUAD_STRIP*/);
            // Running j up to longs inclusive emits longs + 1 vertex pairs so the strip closes:
            // with the (j - 1) shift, j = 0 gives angle -2pi/longs and j = longs gives 2pi -
            // 2pi/longs, the same direction.
            for (int j = 0; j <= longs; ++j)
            {
                float lng = (float)(2.0 * M_PI * (j - 1) / longs);
                float x = cosf(lng);
                float y = sinf(lng);
                // On each step the upper ring vertex comes before the lower one, which sets the
                // winding of the strip's quads.
                glNormal3f(x * zr1, y * zr1, z1);
                glVertex3f(x * zr1, y * zr1, z1);
                glNormal3f(x * zr0, y * zr0, z0);
                glVertex3f(x * zr0, y * zr0, z0);
            }
            glEnd();
        }
    }

    /// <summary>
    /// Draws a cone as a triangle fan with its tip at height offset + height on the y axis and a
    /// circular base of radius width in the plane y = offset.
    /// </summary>
    internal static void DrawCone(float width, float height, float offset)
    {
        glBegin(6/*GL_TRIANGLE_FAN*/);

        // The fan's first vertex is the shared tip; each later vertex adds one triangle against
        // it.
        glVertex3f(0.0f, offset + height, 0.0f);
        float x;
        float z;
        // Angles step by 0.1 radians, so the last vertex in the loop falls short of 2pi; the
        // vertex after the loop repeats angle 0 to close the base ring.
        for (float n = 0.0f; n < (float)(M_PI * 2.0); n += 0.1f)
        {
            x = cosf(n) * width;
            z = sinf(n) * width;
            glVertex3f(x, offset, z);
        }
        x = cosf(0.0f) * width;
        z = sinf(0.0f) * width;
        glVertex3f(x, offset, z);

        glEnd();
    }

    /// <summary>
    /// Draws a line from the origin to (0, size, 0) at width 1.5, then sets the width back to 1.
    /// </summary>
    internal static void DrawLine(float size)
    {
        glLineWidth(1.5f);
        glBegin(1/*GL_LINES*/);

        glVertex3f(0.0f, 0.0f, 0.0f);
        glVertex3f(0.0f, size, 0.0f);

        glEnd();
        glLineWidth(1.0f);
    }

    /// <summary>
    /// Draws the same line as DrawLine with a cone on top, its base at y = size with radius 0.05 *
    /// size and its tip at 1.15 * size; for size 10 the base radius is 0.5 and the tip sits at y =
    /// 11.5.
    /// </summary>
    internal static void DrawArrow(float size)
    {
        // The cone is drawn before the line's glBegin because glBegin blocks cannot nest, and
        // DrawCone opens and closes its own.
        DrawCone(size * 0.05f, size * 0.15f, size);
        glLineWidth(1.5f);
        glBegin(1/*GL_LINES*/);

        glVertex3f(0.0f, 0.0f, 0.0f);
        glVertex3f(0.0f, size, 0.0f);

        glEnd();
        glLineWidth(1.0f);
    }

    /// <summary>
    /// Draws the shaft line with a cube of edge 0.08 * size centred on its far end in place of a
    /// cone.
    /// </summary>
    internal static void DrawCubeArrow(float size)
    {
        // The push and pop confine the translation to the cube, so the shaft that follows still
        // starts at the caller's origin.
        glPushMatrix();
        glTranslatef(0.0f, size, 0.0f);
        DrawCube(size * 0.08f);
        glPopMatrix();
        glLineWidth(1.5f);
        glBegin(1/*GL_LINES*/);

        glVertex3f(0.0f, 0.0f, 0.0f);
        glVertex3f(0.0f, size, 0.0f);

        glEnd();
        glLineWidth(1.0f);
    }

    /// <summary>
    /// Draws a cube of edge 0.2 * size at the origin with alpha blending on, so the current color's
    /// alpha sets its transparency; blending is switched off afterwards whatever its earlier state.
    /// </summary>
    internal static void DrawCenterCube(float size)
    {
        glEnable(3042/*GL_BLEND*/);
        // Alpha blending: the incoming color is weighted by its alpha and the stored color by one
        // minus that alpha.
        glBlendFunc(770/*GL_SRC_ALPHA*/, 771/*GL_ONE_MINUS_SRC_ALPHA*/);
        DrawCube(size * 0.2f);
        glDisable(3042/*GL_BLEND*/);
    }

    /// <summary>
    /// Draws a blended square in the y = 0 plane spanning sizeOffset to size + sizeOffset on both x
    /// and z; for size 2 and sizeOffset 0.5 the corners run from 0.5 to 2.5.
    /// </summary>
    internal static void DrawPlane(float size, float sizeOffset)
    {
        size += sizeOffset;
        glEnable(3042/*GL_BLEND*/);
        glBlendFunc(770/*GL_SRC_ALPHA*/, 771/*GL_ONE_MINUS_SRC_ALPHA*/);
        glBegin(7/*GL_QUADS*/);
        glVertex3f(sizeOffset, 0.0f, sizeOffset);
        glVertex3f(size, 0.0f, sizeOffset);
        glVertex3f(size, 0.0f, size);
        glVertex3f(sizeOffset, 0.0f, size);
        glEnd();
        glDisable(3042/*GL_BLEND*/);
    }

    /// <summary>
    /// Draws an 8000-unit square through the origin perpendicular to the chosen axis; any value
    /// other than X, Y or Z draws nothing.
    /// </summary>
    internal static void DrawSelectionPlane(PlaneAxis plane)
    {
        float size = 4000.0f;

        switch (plane)
        {
            case PlaneAxis.X:
                glBegin(7/*GL_QUADS*/);
                glVertex3f(0.0f, -size, -size);
                glVertex3f(0.0f, -size, size);
                glVertex3f(0.0f, size, size);
                // The fourth corner goes through glVertex3d; the double arguments give the same
                // vertex as the float calls.
                glVertex3d(0.0, size, -size);
                glEnd();
                break;
            case PlaneAxis.Y:
                glBegin(7/*GL_QUADS*/);
                glVertex3f(-size, 0.0f, -size);
                glVertex3f(-size, 0.0f, size);
                glVertex3f(size, 0.0f, size);
                glVertex3d(size, 0.0, -size);
                glEnd();
                break;
            case PlaneAxis.Z:
                glBegin(7/*GL_QUADS*/);
                glVertex3f(-size, -size, 0.0f);
                glVertex3f(-size, size, 0.0f);
                glVertex3f(size, size, 0.0f);
                glVertex3d(size, -size, 0.0);
                glEnd();
                break;
        }
    }

    /// <summary>
    /// Draws a circle of radius size in the y = 0 plane as a line loop of width 2, then sets the
    /// width back to 1.
    /// </summary>
    internal static void DrawCircle(float size)
    {
        glLineWidth(2.0f);
        glBegin(2/*GL_LINE_LOOP*/);

        // The step is pi/100, giving about 200 vertices; GL_LINE_LOOP joins the last one back to
        // the first, so no closing vertex is needed.
        float step = (float)(M_PI * 0.01f);
        for (float n = 0.0f; n < (float)(M_PI * 2.0); n += step)
        {
            glVertex3f(sinf(n) * size, 0.0f, cosf(n) * size);
        }

        glEnd();
        glLineWidth(1.0f);
    }

    /// <summary>
    /// Draws an axis-aligned cube of edge size centred at the origin by scaling a unit cube with
    /// glScalef.
    /// </summary>
    internal static void DrawCube(float size)
    {
        // Eight corners of a unit cube, three floats each; index k refers to floats 3k to 3k + 2.
        float* vertices = stackalloc float[]
        {
            -0.5f, -0.5f, -0.5f, 0.5f, -0.5f, -0.5f, 0.5f, 0.5f, -0.5f, -0.5f, 0.5f, -0.5f,
            -0.5f, -0.5f, 0.5f, 0.5f, -0.5f, 0.5f, 0.5f, 0.5f, 0.5f, -0.5f, 0.5f, 0.5f
        };
        // Six faces of four indices each, 24 in all, drawn as GL_QUADS; the face 0, 3, 2, 1 is the
        // z = -0.5 side.
        byte* indices = stackalloc byte[]
        {
            0, 3, 2, 1, 4, 5, 6, 7, 0, 1, 5, 4, 3, 7, 6, 2, 0, 4, 7, 3, 1, 2, 6, 5
        };

        glPushMatrix();
        glScalef(size, size, size);
        // Both arrays live in this method's stack frame, so the vertex array is enabled, drawn and
        // disabled again before returning; left enabled, a later array draw would read from a
        // pointer to a frame that no longer exists.
        glEnableClientState(32884/*GL_VERTEX_ARRAY*/);
        glVertexPointer(3, 5126/*GL_FLOAT*/, 0, vertices);
        glDrawElements(7/*GL_QUADS*/, 24, 5121/*GL_UNSIGNED_BYTE*/, indices);
        glDisableClientState(32884/*GL_VERTEX_ARRAY*/);
        glPopMatrix();
    }

    /// <summary>
    /// The camera's first three floats are the angles: float 0 pitch, 1 yaw and 2 roll, which
    /// Update treats as rotations about x, y and z.
    /// </summary>
    internal static float GetPitch(Camera* camera)
    {
        return *(float*)camera;
    }

    /// <summary>
    /// Each angle setter calls Update so the axes and eye position follow the new angle at once.
    /// </summary>
    internal static void SetPitch(Camera* camera, float value)
    {
        *(float*)camera = value;
        Update(camera);
    }

    internal static float GetYaw(Camera* camera)
    {
        return ((float*)camera)[1];
    }

    internal static void SetYaw(Camera* camera, float value)
    {
        ((float*)camera)[1] = value;
        Update(camera);
    }

    internal static float GetRoll(Camera* camera)
    {
        return ((float*)camera)[2];
    }

    internal static void SetRoll(Camera* camera, float value)
    {
        ((float*)camera)[2] = value;
        Update(camera);
    }

    /// <summary>
    /// Copies all three angles together by reading them as the Vector3D at offset 0.
    /// </summary>
    internal static Vector3D* GetAngles(Camera* camera, Vector3D* result)
    {
        InitVector3D(result, (Vector3D*)camera);
        return result;
    }

    /// <summary>
    /// Returns the distance between the target at byte offset 40 and the eye at byte offset 16.
    /// </summary>
    internal static float GetDistance(Camera* camera)
    {
        return Distance((Vector3D*)((byte*)camera + 40), (Vector3D*)((byte*)camera + 16));
    }

    /// <summary>
    /// A positive value moves the eye toward the target: an eye 10 units away is 7 units away after
    /// Zoom(3). A value larger than the distance gives a negative distance, which SetDistance
    /// places on the far side of the target along the camera's z axis.
    /// </summary>
    internal static void Zoom(Camera* camera, float value)
    {
        float distance = Distance((Vector3D*)((byte*)camera + 40), (Vector3D*)((byte*)camera + 16)) - value;
        SetDistance(camera, distance);
    }

    /// <summary>
    /// The eye at byte offset 16 is derived by Update and SetDistance, so direct writes to it would
    /// be lost at the next Update.
    /// </summary>
    internal static Vector3D* GetPosition(Camera* camera, Vector3D* result)
    {
        InitVector3D(result, (Vector3D*)((byte*)camera + 16));
        return result;
    }

    internal static Vector3D* GetTarget(Camera* camera, Vector3D* result)
    {
        InitVector3D(result, (Vector3D*)((byte*)camera + 40));
        return result;
    }

    /// <summary>
    /// Returns the camera's x, y or z axis for index 0, 1 or 2, and the zero vector for any other
    /// index such as 3 or -1.
    /// </summary>
    internal static Vector3D* GetBaseAxis(Camera* camera, Vector3D* result, int index)
    {
        switch (index)
        {
            case 0:
                InitVector3D(result, (Vector3D*)((byte*)camera + 88));
                break;
            case 1:
                InitVector3D(result, (Vector3D*)((byte*)camera + 100));
                break;
            case 2:
                InitVector3D(result, (Vector3D*)((byte*)camera + 112));
                break;
            default:
                InitVector3D(result);
                break;
        }
        return result;
    }

    /// <summary>
    /// The axis vectors at byte offsets 88, 100 and 112 are the first three columns of the rotation
    /// built in Update.
    /// </summary>
    internal static Vector3D* GetAxisX(Camera* camera, Vector3D* result)
    {
        InitVector3D(result, (Vector3D*)((byte*)camera + 88));
        return result;
    }

    internal static Vector3D* GetAxisY(Camera* camera, Vector3D* result)
    {
        InitVector3D(result, (Vector3D*)((byte*)camera + 100));
        return result;
    }

    internal static Vector3D* GetAxisZ(Camera* camera, Vector3D* result)
    {
        InitVector3D(result, (Vector3D*)((byte*)camera + 112));
        return result;
    }

    /// <summary>
    /// The fixed-up flag is one byte at offset 124; any nonzero byte reads as true.
    /// </summary>
    internal static bool GetFixedUp(Camera* camera)
    {
        return *((byte*)camera + 124) != 0;
    }

    /// <summary>
    /// Changing the flag does not call Update because the axes do not depend on it; only GetUp
    /// reads it.
    /// </summary>
    internal static void SetFixedUp(Camera* camera, bool value)
    {
        *(bool*)((byte*)camera + 124) = value;
    }

    /// <summary>
    /// Returns world up (0, 1, 0) when the fixed-up flag is set, otherwise the camera's own y axis,
    /// which follows the camera's rotation.
    /// </summary>
    internal static Vector3D* GetUp(Camera* camera, Vector3D* result)
    {
        if (*((byte*)camera + 124) != 0)
        {
            InitVector3D(result, 0.0f, 1.0f, 0.0f);
        }
        else
        {
            InitVector3D(result, (Vector3D*)((byte*)camera + 100));
        }
        return result;
    }

    /// <summary>
    /// Moves the eye, the offset point at byte offset 28 and the target by the same vector, so the
    /// offset point minus the target, which Update rotates into the eye offset, is unchanged and no
    /// Update is needed.
    /// </summary>
    internal static void Translate(Camera* camera, Vector3D* v)
    {
        AddAssign((Vector3D*)((byte*)camera + 16), v);
        AddAssign((Vector3D*)((byte*)camera + 28), v);
        AddAssign((Vector3D*)((byte*)camera + 40), v);
    }

    /// <summary>
    /// Subtracts rather than adds, so a positive radians value decreases yaw; RotatePitch follows
    /// the same sign rule.
    /// </summary>
    internal static void RotateYaw(Camera* camera, float radians)
    {
        ((float*)camera)[1] = ((float*)camera)[1] - radians;
        Update(camera);
    }

    internal static void RotatePitch(Camera* camera, float radians)
    {
        *(float*)camera = *(float*)camera - radians;
        Update(camera);
    }

    /// <summary>
    /// After subtracting, pitch is capped at maxRadians and then raised to at least minRadians;
    /// from pitch 1.4 with radians -0.3 and range -1.5 to 1.5 it becomes 1.7 and is capped to 1.5.
    /// If minRadians exceeds maxRadians the result is always minRadians.
    /// </summary>
    internal static void RotatePitch(Camera* camera, float radians, float minRadians, float maxRadians)
    {
        *(float*)camera = *(float*)camera - radians;
        *(float*)camera = ClampMaximum(*(float*)camera, maxRadians);
        *(float*)camera = ClampMinimum(*(float*)camera, minRadians);
        Update(camera);
    }

    /// <summary>
    /// Returns the smaller of a and b, so b acts as an upper bound on a; when a is NaN the
    /// comparison fails and b is returned.
    /// </summary>
    internal static float ClampMaximum(float a, float b)
    {
        if (a < b)
        {
            return a;
        }
        return b;
    }

    /// <summary>
    /// Returns the larger of a and b, so b acts as a lower bound on a; a NaN a also yields b.
    /// </summary>
    internal static float ClampMinimum(float a, float b)
    {
        if (a > b)
        {
            return a;
        }
        return b;
    }

    /// <summary>
    /// Zero angles, a target at the origin and an offset point at (0, 0, 10) make Update produce
    /// identity axes and an eye at (0, 0, 10), ten units along +z from the target. The eye is left
    /// for Update to compute.
    /// </summary>
    internal static Camera* InitCamera(Camera* camera)
    {
        InitVector3D((Vector3D*)camera);
        InitVector3D((Vector3D*)((byte*)camera + 28), 0.0f, 0.0f, 10.0f);
        InitVector3D((Vector3D*)((byte*)camera + 40));
        SetFixedUp(camera, false);
        Update(camera);
        return camera;
    }

    /// <summary>
    /// Rebuilds the derived camera state: the angles become a quaternion and then a rotation matrix
    /// whose first three columns are stored as the x, y and z axes, and the eye becomes the target
    /// plus the rotated offset.
    /// </summary>
    internal static void Update(Camera* camera)
    {
        Quaternion rotation;
        Matrix4x4 matrix;
        // ToMatrix writes only the upper 3x3 part of matrix, and only that part is read below, so
        // its other elements never matter.
        SetFromEulerAngles(&rotation, (Vector3D*)camera);
        ToMatrix(&rotation, &matrix);
        float* axes = GetData(&matrix);
        // In the column-major layout the columns start at floats 0, 4 and 8, so axes + 4 is the y
        // axis and axes + 8 the z axis.
        InitVector3D((Vector3D*)((byte*)camera + 88), axes);
        InitVector3D((Vector3D*)((byte*)camera + 100), axes + 4);
        InitVector3D((Vector3D*)((byte*)camera + 112), axes + 8);

        Vector3D offset;
        // The offset is the offset point minus the target, expressed in the camera's unrotated
        // frame; after InitCamera it is (0, 0, 10).
        Subtract((Vector3D*)((byte*)camera + 28), &offset, (Vector3D*)((byte*)camera + 40));
        float* o = (float*)&offset;
        float* eye = (float*)((byte*)camera + 16);
        float* target = (float*)((byte*)camera + 40);
        for (int i = 0; i < 3; ++i)
        {
            // Multiplies the rotation by the offset one row at a time and adds the target; with
            // zero angles and offset (0, 0, 10), eye[2] = target[2] + 10.
            eye[i] = target[i] + axes[i] * o[0] + axes[i + 4] * o[1] + axes[i + 8] * o[2];
        }
    }

    /// <summary>
    /// Places the eye at distance along the camera's z axis from the target and sets the offset
    /// point to target + (0, 0, distance). Update rotates that offset into distance times the z
    /// axis, so a later Update reproduces the same eye.
    /// </summary>
    internal static void SetDistance(Camera* camera, float distance)
    {
        Vector3D offset;
        Multiply((Vector3D*)((byte*)camera + 112), &offset, distance);
        Add((Vector3D*)((byte*)camera + 40), (Vector3D*)((byte*)camera + 16), &offset);
        InitVector3D(&offset, 0.0f, 0.0f, distance);
        Add((Vector3D*)((byte*)camera + 40), (Vector3D*)((byte*)camera + 28), &offset);
    }

    /// <summary>
    /// Euclidean distance between two points, taken as the length of their difference.
    /// </summary>
    internal static float Distance(Vector3D* a, Vector3D* b)
    {
        Vector3D difference;
        Subtract(a, &difference, b);
        return Length(&difference);
    }

    /// <summary>
    /// The InitMatrix overloads return the pointer they fill, so calls can be nested.
    /// </summary>
    internal static Matrix4x4* InitMatrix(Matrix4x4* matrix)
    {
        SetIdentity(matrix);
        return matrix;
    }

    /// <summary>
    /// Copies 64 bytes, sixteen floats, so m must hold a full column-major matrix.
    /// </summary>
    internal static Matrix4x4* InitMatrix(Matrix4x4* matrix, float* m)
    {
        memcpy(matrix, m, 64);
        return matrix;
    }

    internal static Matrix4x4* InitMatrix(Matrix4x4* matrix, Matrix4x4* m)
    {
        memcpy(matrix, m, 64);
        return matrix;
    }

    internal static Matrix4x4* InitMatrix(Matrix4x4* matrix, Vector3D* translate, Quaternion* rotate, Vector3D* scale)
    {
        SetTransform(matrix, translate, rotate, scale);
        return matrix;
    }

    /// <summary>
    /// Element (row, col) sits at index row + col * 4, so row 1, column 3 is index 13, the y
    /// translation; neither row nor col is range-checked.
    /// </summary>
    internal static float* AccessElement(Matrix4x4* matrix, int row, int col)
    {
        return (float*)matrix + (row + col * 4);
    }

    /// <summary>
    /// Reads the same element AccessElement addresses, by value instead of by pointer.
    /// </summary>
    internal static float M(Matrix4x4* matrix, int row, int col)
    {
        return *((float*)matrix + (row + col * 4));
    }

    internal static float* GetData(Matrix4x4* matrix)
    {
        return (float*)matrix;
    }

    internal static float* GetConstData(Matrix4x4* matrix)
    {
        return (float*)matrix;
    }

    internal static Matrix4x4* Copy(Matrix4x4* matrix, Matrix4x4* result)
    {
        InitMatrix(result, (float*)matrix);
        return result;
    }

    /// <summary>
    /// Scalar-first form, s times m, delegating to Multiply with the arguments reordered.
    /// </summary>
    internal static Matrix4x4* MultiplyScalar(Matrix4x4* result, float s, Matrix4x4* m)
    {
        Multiply(m, result, s);
        return result;
    }

    /// <summary>
    /// Compares all sixteen floats exactly: a NaN element never equals itself, so a matrix holding
    /// NaN is unequal even to itself, while 0 and -0 compare equal.
    /// </summary>
    internal static bool AreEqual(Matrix4x4* matrix, Matrix4x4* m)
    {
        for (int i = 0; i < 16; ++i)
        {
            if (((float*)matrix)[i] != ((float*)m)[i])
            {
                return false;
            }
        }
        return true;
    }

    internal static bool AreNotEqual(Matrix4x4* matrix, Matrix4x4* m)
    {
        for (int i = 0; i < 16; ++i)
        {
            if (((float*)matrix)[i] != ((float*)m)[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears all sixteen elements, then sets the diagonal indices 0, 5, 10 and 15 to 1.
    /// </summary>
    internal static void SetIdentity(Matrix4x4* matrix)
    {
        float* data = (float*)matrix;
        for (int i = 0; i < 16; ++i)
        {
            data[i] = 0.0f;
        }
        data[15] = 1.0f;
        data[10] = 1.0f;
        data[5] = 1.0f;
        data[0] = 1.0f;
    }

    /// <summary>
    /// Writes column 3, indices 12 to 14, which OpenGL treats as the translation when the matrix
    /// goes to glLoadMatrixf or glMultMatrixf; the rest of the matrix is left as it was.
    /// </summary>
    internal static void SetTranslation(Matrix4x4* matrix, float x, float y, float z)
    {
        float* data = (float*)matrix;
        data[12] = x;
        data[13] = y;
        data[14] = z;
    }

    internal static void SetTranslation(Matrix4x4* matrix, Vector3D* v)
    {
        float* data = (float*)matrix;
        data[12] = ((float*)v)[0];
        data[13] = ((float*)v)[1];
        data[14] = ((float*)v)[2];
    }

    internal static void SetRotation(Matrix4x4* matrix, Quaternion* q)
    {
        ToMatrix(q, matrix);
    }

    /// <summary>
    /// Builds a rotation from the angles x, y and z into the upper 3x3 elements only, leaving
    /// translation and row 3 untouched, so a matrix that started as identity stays affine. With all
    /// angles zero the block becomes the identity.
    /// </summary>
    internal static void SetRotation(Matrix4x4* matrix, float x, float y, float z)
    {
        float cr = cosf(x);
        float sr = sinf(x);

        float cp = cosf(y);
        float sp = sinf(y);

        float cy = cosf(z);
        float sy = sinf(z);

        float* data = (float*)matrix;
        data[0] = cp * cy;
        data[1] = cp * sy;
        data[2] = -sp;

        float srsp = sr * sp;
        float crsp = cr * sp;

        data[4] = srsp * cy - cr * sy;
        data[5] = srsp * sy + cr * cy;
        data[6] = sr * cp;

        data[8] = crsp * cy + sr * sy;
        data[9] = crsp * sy - sr * cy;
        data[10] = cr * cp;
    }

    internal static void SetRotation(Matrix4x4* matrix, Vector3D* v)
    {
        SetRotation(matrix, ((float*)v)[0], ((float*)v)[1], ((float*)v)[2]);
    }

    /// <summary>
    /// The SetScaling overloads overwrite the diagonal of the 3x3 block, replacing any rotation
    /// terms there rather than multiplying into them; off-diagonal elements stay as they were.
    /// </summary>
    internal static void SetScaling(Matrix4x4* matrix, float uniformScale)
    {
        float* data = (float*)matrix;
        data[10] = uniformScale;
        data[5] = uniformScale;
        data[0] = uniformScale;
    }

    internal static void SetScaling(Matrix4x4* matrix, float x, float y, float z)
    {
        float* data = (float*)matrix;
        data[0] = x;
        data[5] = y;
        data[10] = z;
    }

    internal static void SetScaling(Matrix4x4* matrix, Vector3D* v)
    {
        float* data = (float*)matrix;
        data[0] = ((float*)v)[0];
        data[5] = ((float*)v)[1];
        data[10] = ((float*)v)[2];
    }

    /// <summary>
    /// Builds translate times rotate times scale: identity first so row 3 and the translation
    /// column start clean, then the rotation, then each rotation column scaled by the matching
    /// scale component, and finally the translation in column 3.
    /// </summary>
    internal static void SetTransform(Matrix4x4* matrix, Vector3D* translate, Quaternion* rotate, Vector3D* scale)
    {
        SetIdentity(matrix);
        ToMatrix(rotate, matrix);
        float* data = GetData(matrix);
        for (int col = 0; col < 3; ++col)
        {
            for (int row = 0; row < 3; ++row)
            {
                // Scaling column col by scale[col] applies the scale before the rotation; for
                // scale (2, 1, 1) and no rotation, element 0 becomes 2.
                data[row + col * 4] = data[row + col * 4] * ((float*)scale)[col];
            }
        }
        SetTranslation(matrix, translate);
    }

    /// <summary>
    /// Writes s times each element into result; result may be the same matrix because each element
    /// is read before it is written.
    /// </summary>
    internal static void Multiply(Matrix4x4* matrix, Matrix4x4* result, float s)
    {
        float* a = GetData(matrix);
        float* data = GetData(result);
        for (int i = 0; i < 16; ++i)
        {
            data[i] = a[i] * s;
        }
    }

    /// <summary>
    /// Determinant of the 2x2 matrix with a1, a2 in one column and b1, b2 in the other.
    /// </summary>
    internal static float Det2x2(float a1, float a2, float b1, float b2)
    {
        return a1 * b2 - b1 * a2;
    }

    /// <summary>
    /// Expands along a1, b1 and c1 using 2x2 minors; for the identity, Det3x3(1, 0, 0, 0, 1, 0, 0,
    /// 0, 1) = 1 * Det2x2(1, 0, 0, 1) = 1.
    /// </summary>
    internal static float Det3x3(float a1, float a2, float a3, float b1, float b2, float b3,
        float c1, float c2, float c3)
    {
        return a1 * Det2x2(b2, b3, c2, c3)
            - b1 * Det2x2(a2, a3, c2, c3)
            + c1 * Det2x2(a2, a3, b2, b3);
    }

    internal static float fabsf(float _X)
    {
        return (float)fabs(_X);
    }

    /// <summary>
    /// Reads the plane as four packed floats, a normal followed by a term d, and returns
    /// dot(normal, v) + d, the signed distance when the normal has unit length; for plane (0, 1, 0,
    /// -2) and point (0, 5, 0) the result is 3.
    /// </summary>
    internal static float Intersect(Plane* plane, Vector3D* v)
    {
        return Dot((Vector3D*)plane, v) + ((float*)plane)[3];
    }

    /// <summary>
    /// Absolute value of Intersect, the unsigned distance when the normal has unit length.
    /// </summary>
    internal static float IntersectAbs(Plane* plane, Vector3D* v)
    {
        return fabsf(Intersect(plane, v));
    }

    internal static float acosf(float _X)
    {
        return (float)acos(_X);
    }

    internal static float asinf(float _X)
    {
        return (float)asin(_X);
    }

    internal static float atan2f(float _Y, float _X)
    {
        return (float)atan2(_Y, _X);
    }

    internal static float sqrtf(float _X)
    {
        return (float)sqrt(_X);
    }

    /// <summary>
    /// Quaternions are four packed floats x, y, z, w; the default is the identity rotation, with w
    /// = 1.
    /// </summary>
    internal static Quaternion* InitQuaternion(Quaternion* quaternion)
    {
        float* data = (float*)quaternion;
        data[2] = 0.0f;
        data[1] = 0.0f;
        data[0] = 0.0f;
        data[3] = 1.0f;
        return quaternion;
    }

    /// <summary>
    /// Copies four floats, so q must hold at least four.
    /// </summary>
    internal static Quaternion* InitQuaternion(Quaternion* quaternion, float* q)
    {
        float* data = (float*)quaternion;
        data[0] = q[0];
        data[1] = q[1];
        data[2] = q[2];
        data[3] = q[3];
        return quaternion;
    }

    internal static Quaternion* InitQuaternion(Quaternion* quaternion, Quaternion* q)
    {
        float* data = (float*)quaternion;
        data[0] = ((float*)q)[0];
        data[1] = ((float*)q)[1];
        data[2] = ((float*)q)[2];
        data[3] = ((float*)q)[3];
        return quaternion;
    }

    internal static Quaternion* InitQuaternion(Quaternion* quaternion, float x, float y, float z, float w)
    {
        float* data = (float*)quaternion;
        data[0] = x;
        data[1] = y;
        data[2] = z;
        data[3] = w;
        return quaternion;
    }

    internal static float* GetData(Quaternion* quaternion)
    {
        return (float*)quaternion;
    }

    internal static float* GetConstData(Quaternion* quaternion)
    {
        return (float*)quaternion;
    }

    internal static Quaternion* AddAssign(Quaternion* quaternion, Quaternion* q)
    {
        float* data = (float*)quaternion;
        data[0] += ((float*)q)[0];
        data[1] += ((float*)q)[1];
        data[2] += ((float*)q)[2];
        data[3] += ((float*)q)[3];
        return quaternion;
    }

    internal static Quaternion* SubtractAssign(Quaternion* quaternion, Quaternion* q)
    {
        float* data = (float*)quaternion;
        data[0] -= ((float*)q)[0];
        data[1] -= ((float*)q)[1];
        data[2] -= ((float*)q)[2];
        data[3] -= ((float*)q)[3];
        return quaternion;
    }

    internal static Quaternion* MultiplyAssign(Quaternion* quaternion, float s)
    {
        float* data = (float*)quaternion;
        data[0] = data[0] * s;
        data[1] = data[1] * s;
        data[2] = data[2] * s;
        data[3] = data[3] * s;
        return quaternion;
    }

    /// <summary>
    /// Multiplies by the reciprocal of s instead of dividing four times; s = 0 makes the reciprocal
    /// infinite, so components become infinite, or NaN where they were zero.
    /// </summary>
    internal static Quaternion* DivideAssign(Quaternion* quaternion, float s)
    {
        float i = (float)(1.0 / s);
        float* data = (float*)quaternion;
        data[0] = data[0] * i;
        data[1] = data[1] * i;
        data[2] = data[2] * i;
        data[3] = data[3] * i;
        return quaternion;
    }

    internal static Quaternion* Copy(Quaternion* quaternion, Quaternion* result)
    {
        float* data = (float*)quaternion;
        InitQuaternion(result, data[0], data[1], data[2], data[3]);
        return result;
    }

    /// <summary>
    /// Negating all four components gives a quaternion for the same rotation.
    /// </summary>
    internal static Quaternion* Negate(Quaternion* quaternion, Quaternion* result)
    {
        float* data = (float*)quaternion;
        InitQuaternion(result, -data[0], -data[1], -data[2], -data[3]);
        return result;
    }

    internal static Quaternion* Add(Quaternion* quaternion, Quaternion* result, Quaternion* q)
    {
        float* a = (float*)quaternion;
        float* b = (float*)q;
        InitQuaternion(result, a[0] + b[0], a[1] + b[1], a[2] + b[2], a[3] + b[3]);
        return result;
    }

    internal static Quaternion* Subtract(Quaternion* quaternion, Quaternion* result, Quaternion* q)
    {
        float* a = (float*)quaternion;
        float* b = (float*)q;
        InitQuaternion(result, a[0] - b[0], a[1] - b[1], a[2] - b[2], a[3] - b[3]);
        return result;
    }

    /// <summary>
    /// Hamilton product a * b; applying the result to a vector rotates by b first and then by a,
    /// and swapping the operands generally changes the result.
    /// </summary>
    internal static Quaternion* Multiply(Quaternion* quaternion, Quaternion* result, Quaternion* q)
    {
        float* a = (float*)quaternion;
        float* b = (float*)q;
        InitQuaternion(result,
            a[3] * b[0] + a[0] * b[3] + a[1] * b[2] - a[2] * b[1],
            a[3] * b[1] + a[1] * b[3] + a[2] * b[0] - a[0] * b[2],
            a[3] * b[2] + a[2] * b[3] + a[0] * b[1] - a[1] * b[0],
            a[3] * b[3] - a[0] * b[0] - a[1] * b[1] - a[2] * b[2]);
        return result;
    }

    internal static Quaternion* Multiply(Quaternion* quaternion, Quaternion* result, float s)
    {
        float* a = (float*)quaternion;
        InitQuaternion(result, a[0] * s, a[1] * s, a[2] * s, a[3] * s);
        return result;
    }

    internal static Quaternion* Divide(Quaternion* quaternion, Quaternion* result, float s)
    {
        float i = (float)(1.0 / s);
        float* a = (float*)quaternion;
        InitQuaternion(result, a[0] * i, a[1] * i, a[2] * i, a[3] * i);
        return result;
    }

    internal static Quaternion* MultiplyScalar(Quaternion* result, float s, Quaternion* q)
    {
        float* b = (float*)q;
        InitQuaternion(result, b[0] * s, b[1] * s, b[2] * s, b[3] * s);
        return result;
    }

    /// <summary>
    /// Exact componentwise comparison, so a quaternion and its negation compare unequal even though
    /// they rotate alike.
    /// </summary>
    internal static bool AreEqual(Quaternion* quaternion, Quaternion* q)
    {
        float* a = (float*)quaternion;
        float* b = (float*)q;
        return b[0] == a[0] && b[1] == a[1] && b[2] == a[2] && b[3] == a[3];
    }

    internal static bool AreNotEqual(Quaternion* quaternion, Quaternion* q)
    {
        float* a = (float*)quaternion;
        float* b = (float*)q;
        return !(b[0] == a[0] && b[1] == a[1] && b[2] == a[2] && b[3] == a[3]);
    }

    /// <summary>
    /// Four-component dot product; for unit quaternions it is the cosine of the angle Slerp
    /// interpolates across.
    /// </summary>
    internal static float Dot(Quaternion* quaternion, Quaternion* q)
    {
        float* a = (float*)quaternion;
        float* b = (float*)q;
        return a[0] * b[0] + a[1] * b[1] + a[2] * b[2] + a[3] * b[3];
    }

    /// <summary>
    /// Negates the vector part; for a unit quaternion this is the inverse rotation.
    /// </summary>
    internal static Quaternion* Conjugate(Quaternion* quaternion, Quaternion* result)
    {
        float* a = (float*)quaternion;
        InitQuaternion(result, -a[0], -a[1], -a[2], a[3]);
        return result;
    }

    /// <summary>
    /// Writes the rotation of a unit quaternion into the upper 3x3 elements in column-major order
    /// and leaves translation and row 3 untouched; a non-unit quaternion yields a scaled,
    /// non-orthogonal block. The identity quaternion gives 1 on the diagonal and 0 elsewhere in the
    /// block.
    /// </summary>
    internal static void ToMatrix(Quaternion* quaternion, Matrix4x4* m)
    {
        float* q = (float*)quaternion;
        float x2 = q[0] * 2.0f;
        float y2 = q[1] * 2.0f;
        float z2 = q[2] * 2.0f;
        float xw2 = x2 * q[3];
        float yw2 = y2 * q[3];
        float zw2 = z2 * q[3];
        float xx2 = x2 * q[0];
        float xy2 = y2 * q[0];
        float xz2 = z2 * q[0];
        float yy2 = y2 * q[1];
        float yz2 = z2 * q[1];
        float zz2 = z2 * q[2];

        float* data = GetData(m);
        data[0] = 1.0f - (yy2 + zz2);
        data[4] = xy2 - zw2;
        data[8] = xz2 + yw2;

        data[1] = xy2 + zw2;
        data[5] = 1.0f - (xx2 + zz2);
        data[9] = yz2 - xw2;

        data[2] = xz2 - yw2;
        data[6] = yz2 + xw2;
        data[10] = 1.0f - (xx2 + yy2);
    }

    /// <summary>
    /// Builds the quaternion from the half angles of angles[0], [1] and [2], the rotations about x,
    /// y and z; zero angles make every cosine 1 and every sine 0, giving w = 1 and x = y = z = 0.
    /// </summary>
    internal static void SetFromEulerAngles(Quaternion* quaternion, Vector3D* v)
    {
        float* angles = (float*)v;
        float cy = cosf(angles[1] / 2.0f);
        float sy = sinf(angles[1] / 2.0f);

        float cz = cosf(angles[2] / 2.0f);
        float sz = sinf(angles[2] / 2.0f);

        float cx = cosf(angles[0] / 2.0f);
        float sx = sinf(angles[0] / 2.0f);

        float cycz = cy * cz;
        float sysz = sy * sz;
        float* q = (float*)quaternion;
        q[3] = cycz * cx - sysz * sx;
        q[0] = cycz * sx + sysz * cx;
        q[1] = sy * cz * cx + cy * sz * sx;
        q[2] = cy * sz * cx - sy * cz * sx;
    }

    /// <summary>
    /// Recovers angles in the form SetFromEulerAngles takes them; s is the squared length, so the
    /// tests and the asin argument also hold for quaternions that are not unit length.
    /// </summary>
    internal static void ToEulerAngles(Quaternion* quaternion, Vector3D* v)
    {
        float* q = (float*)quaternion;
        float* angles = (float*)v;
        float w2 = q[3] * q[3];
        float x2 = q[0] * q[0];
        float y2 = q[1] * q[1];
        float z2 = q[2] * q[2];
        float s = x2 + y2 + z2 + w2;

        float test = q[0] * q[1] + q[2] * q[3];
        // As test nears half of s, angles[2] nears plus or minus pi/2 and the other two angles
        // become coupled, so angles[2] is fixed and the remaining rotation all goes into
        // angles[1]. For x = y = 0 and z = w = 0.7071, test is 0.5 with s = 1, giving angles (0,
        // 0, pi/2).
        if (test > 0.499f * s)
        {
            angles[1] = (float)(2.0 * atan2f(q[0], q[3]));
            angles[2] = (float)(M_PI / 2.0);
            angles[0] = 0.0f;
        }
        else if (test < -0.499f * s)
        {
            angles[1] = (float)(-2.0 * atan2f(q[0], q[3]));
            angles[2] = (float)(-M_PI / 2.0);
            angles[0] = 0.0f;
        }
        else
        {
            // Outside the singular bands the angles come from atan2 and asin; atan2 keeps the
            // quadrant that a plain arctangent of the ratio would lose.
            angles[1] = atan2f(2.0f * q[1] * q[3] - 2.0f * q[0] * q[2], x2 - y2 - z2 + w2);
            angles[2] = asinf(2.0f * test / s);
            angles[0] = atan2f(2.0f * q[0] * q[3] - 2.0f * q[1] * q[2], -x2 + y2 - z2 + w2);
        }
    }

    /// <summary>
    /// Spherical interpolation: alpha 0 returns from and alpha 1 returns to, since the weights
    /// become sin(omega)/sin(omega) = 1 and 0, or the reverse.
    /// </summary>
    internal static Quaternion* Slerp(Quaternion* from, Quaternion* result, float alpha, Quaternion* to)
    {
        float cosom = Dot(from, to);
        // Rounding can push the dot product of two unit quaternions slightly outside -1 to 1,
        // where acos would return NaN, so it is clamped first.
        if (cosom < -1.0f)
        {
            cosom = -1.0f;
        }
        else if (cosom > 1.0f)
        {
            cosom = 1.0f;
        }
        float omega = acosf(cosom);
        // For nearly equal rotations sin(omega) nears zero and the division below would blow up,
        // so a copy of from is returned.
        if (fabsf(omega) < FLT_EPSILON)
        {
            InitQuaternion(result, from);
            return result;
        }
        float sinom = sinf(omega);
        float scale = (float)(1.0 / sinom);
        // An alpha outside 0 to 1 extrapolates along the same arc rather than being clamped.
        float scaleFrom = sinf((float)((1.0 - alpha) * omega)) * scale;
        float scaleTo = sinf(alpha * omega) * scale;
        float* a = (float*)from;
        float* b = (float*)to;
        InitQuaternion(result,
            scaleFrom * a[0] + scaleTo * b[0],
            scaleFrom * a[1] + scaleTo * b[1],
            scaleFrom * a[2] + scaleTo * b[2],
            scaleFrom * a[3] + scaleTo * b[3]);
        return result;
    }

    /// <summary>
    /// Vector2D is two packed floats; its helpers mirror the Vector3D set below with one component
    /// fewer.
    /// </summary>
    internal static Vector2D* InitVector2D(Vector2D* vector)
    {
        float* data = (float*)vector;
        data[1] = 0.0f;
        data[0] = 0.0f;
        return vector;
    }

    internal static Vector2D* InitVector2D(Vector2D* vector, float* v)
    {
        float* data = (float*)vector;
        data[0] = v[0];
        data[1] = v[1];
        return vector;
    }

    internal static Vector2D* InitVector2D(Vector2D* vector, Vector2D* v)
    {
        float* data = (float*)vector;
        data[0] = ((float*)v)[0];
        data[1] = ((float*)v)[1];
        return vector;
    }

    internal static Vector2D* InitVector2D(Vector2D* vector, float x, float y)
    {
        float* data = (float*)vector;
        data[0] = x;
        data[1] = y;
        return vector;
    }

    internal static float* GetData(Vector2D* vector)
    {
        return (float*)vector;
    }

    internal static float* GetConstData(Vector2D* vector)
    {
        return (float*)vector;
    }

    internal static Vector2D* AddAssign(Vector2D* vector, Vector2D* v)
    {
        float* data = (float*)vector;
        data[0] += ((float*)v)[0];
        data[1] += ((float*)v)[1];
        return vector;
    }

    internal static Vector2D* SubtractAssign(Vector2D* vector, Vector2D* v)
    {
        float* data = (float*)vector;
        data[0] -= ((float*)v)[0];
        data[1] -= ((float*)v)[1];
        return vector;
    }

    internal static Vector2D* MultiplyAssign(Vector2D* vector, float s)
    {
        float* data = (float*)vector;
        data[0] = data[0] * s;
        data[1] = data[1] * s;
        return vector;
    }

    internal static Vector2D* DivideAssign(Vector2D* vector, float s)
    {
        float i = (float)(1.0 / s);
        float* data = (float*)vector;
        data[0] = data[0] * i;
        data[1] = data[1] * i;
        return vector;
    }

    internal static Vector2D* Copy(Vector2D* vector, Vector2D* result)
    {
        float* a = (float*)vector;
        InitVector2D(result, a[0], a[1]);
        return result;
    }

    internal static Vector2D* Negate(Vector2D* vector, Vector2D* result)
    {
        float* a = (float*)vector;
        InitVector2D(result, -a[0], -a[1]);
        return result;
    }

    internal static Vector2D* Add(Vector2D* vector, Vector2D* result, Vector2D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        InitVector2D(result, a[0] + b[0], a[1] + b[1]);
        return result;
    }

    internal static Vector2D* Subtract(Vector2D* vector, Vector2D* result, Vector2D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        InitVector2D(result, a[0] - b[0], a[1] - b[1]);
        return result;
    }

    internal static Vector2D* Multiply(Vector2D* vector, Vector2D* result, float s)
    {
        float* a = (float*)vector;
        InitVector2D(result, a[0] * s, a[1] * s);
        return result;
    }

    internal static Vector2D* Divide(Vector2D* vector, Vector2D* result, float s)
    {
        float i = (float)(1.0 / s);
        float* a = (float*)vector;
        InitVector2D(result, a[0] * i, a[1] * i);
        return result;
    }

    internal static Vector2D* MultiplyScalar(Vector2D* result, float s, Vector2D* v)
    {
        float* b = (float*)v;
        InitVector2D(result, b[0] * s, b[1] * s);
        return result;
    }

    /// <summary>
    /// Exact float comparison, with the same NaN and signed-zero rules as the other equality
    /// helpers.
    /// </summary>
    internal static bool AreEqual(Vector2D* vector, Vector2D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        return b[0] == a[0] && b[1] == a[1];
    }

    internal static bool AreNotEqual(Vector2D* vector, Vector2D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        return !(b[0] == a[0] && b[1] == a[1]);
    }

    internal static float Dot(Vector2D* vector, Vector2D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        return a[0] * b[0] + a[1] * b[1];
    }

    /// <summary>
    /// Square root of SqrLength; SqrLength skips the root when only comparisons are needed.
    /// </summary>
    internal static float Length(Vector2D* vector)
    {
        return sqrtf(SqrLength(vector));
    }

    internal static float SqrLength(Vector2D* vector)
    {
        float* a = (float*)vector;
        return a[0] * a[0] + a[1] * a[1];
    }

    /// <summary>
    /// Scales by the target length over the current length: (3, 4) set to length 10 uses factor 2,
    /// giving (6, 8). A zero vector makes the factor infinite or NaN, so its components become NaN.
    /// </summary>
    internal static void SetLength(Vector2D* vector, float length)
    {
        float l = length / Length(vector);
        MultiplyAssign(vector, l);
    }

    internal static void Normalize(Vector2D* vector)
    {
        SetLength(vector, 1.0f);
    }

    /// <summary>
    /// Vector3D is three packed floats x, y, z; this form zeroes them.
    /// </summary>
    internal static Vector3D* InitVector3D(Vector3D* vector)
    {
        float* data = (float*)vector;
        data[2] = 0.0f;
        data[1] = 0.0f;
        data[0] = 0.0f;
        return vector;
    }

    /// <summary>
    /// Reads three floats from v; Update uses this to copy matrix columns into the camera axes.
    /// </summary>
    internal static Vector3D* InitVector3D(Vector3D* vector, float* v)
    {
        float* data = (float*)vector;
        data[0] = v[0];
        data[1] = v[1];
        data[2] = v[2];
        return vector;
    }

    internal static Vector3D* InitVector3D(Vector3D* vector, Vector3D* v)
    {
        float* data = (float*)vector;
        data[0] = ((float*)v)[0];
        data[1] = ((float*)v)[1];
        data[2] = ((float*)v)[2];
        return vector;
    }

    internal static Vector3D* InitVector3D(Vector3D* vector, float x, float y, float z)
    {
        float* data = (float*)vector;
        data[0] = x;
        data[1] = y;
        data[2] = z;
        return vector;
    }

    internal static float* GetData(Vector3D* vector)
    {
        return (float*)vector;
    }

    internal static float* GetConstData(Vector3D* vector)
    {
        return (float*)vector;
    }

    /// <summary>
    /// The Assign forms change vector in place and return it. The forms taking a separate result
    /// may alias it with an input, because every component is read before InitVector3D writes.
    /// </summary>
    internal static Vector3D* AddAssign(Vector3D* vector, Vector3D* v)
    {
        float* data = (float*)vector;
        data[0] += ((float*)v)[0];
        data[1] += ((float*)v)[1];
        data[2] += ((float*)v)[2];
        return vector;
    }

    internal static Vector3D* SubtractAssign(Vector3D* vector, Vector3D* v)
    {
        float* data = (float*)vector;
        data[0] -= ((float*)v)[0];
        data[1] -= ((float*)v)[1];
        data[2] -= ((float*)v)[2];
        return vector;
    }

    internal static Vector3D* MultiplyAssign(Vector3D* vector, float s)
    {
        float* data = (float*)vector;
        data[0] = data[0] * s;
        data[1] = data[1] * s;
        data[2] = data[2] * s;
        return vector;
    }

    /// <summary>
    /// Divides through the reciprocal of s; s = 0 gives infinite or NaN components.
    /// </summary>
    internal static Vector3D* DivideAssign(Vector3D* vector, float s)
    {
        float i = (float)(1.0 / s);
        float* data = (float*)vector;
        data[0] = data[0] * i;
        data[1] = data[1] * i;
        data[2] = data[2] * i;
        return vector;
    }

    internal static Vector3D* Copy(Vector3D* vector, Vector3D* result)
    {
        float* a = (float*)vector;
        InitVector3D(result, a[0], a[1], a[2]);
        return result;
    }

    internal static Vector3D* Negate(Vector3D* vector, Vector3D* result)
    {
        float* a = (float*)vector;
        InitVector3D(result, -a[0], -a[1], -a[2]);
        return result;
    }

    internal static Vector3D* Add(Vector3D* vector, Vector3D* result, Vector3D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        InitVector3D(result, a[0] + b[0], a[1] + b[1], a[2] + b[2]);
        return result;
    }

    internal static Vector3D* Subtract(Vector3D* vector, Vector3D* result, Vector3D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        InitVector3D(result, a[0] - b[0], a[1] - b[1], a[2] - b[2]);
        return result;
    }

    internal static Vector3D* Multiply(Vector3D* vector, Vector3D* result, float s)
    {
        float* a = (float*)vector;
        InitVector3D(result, a[0] * s, a[1] * s, a[2] * s);
        return result;
    }

    internal static Vector3D* Divide(Vector3D* vector, Vector3D* result, float s)
    {
        float i = (float)(1.0 / s);
        float* a = (float*)vector;
        InitVector3D(result, a[0] * i, a[1] * i, a[2] * i);
        return result;
    }

    /// <summary>
    /// Scalar-first form of Multiply, s times v.
    /// </summary>
    internal static Vector3D* MultiplyScalar(Vector3D* result, float s, Vector3D* v)
    {
        float* b = (float*)v;
        InitVector3D(result, b[0] * s, b[1] * s, b[2] * s);
        return result;
    }

    internal static bool AreEqual(Vector3D* vector, Vector3D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        return b[0] == a[0] && b[1] == a[1] && b[2] == a[2];
    }

    internal static bool AreNotEqual(Vector3D* vector, Vector3D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        return !(b[0] == a[0] && b[1] == a[1] && b[2] == a[2]);
    }

    /// <summary>
    /// Sum of componentwise products; Intersect reuses it with a plane's normal and AngleInRadians
    /// with two directions.
    /// </summary>
    internal static float Dot(Vector3D* vector, Vector3D* v)
    {
        float* a = (float*)vector;
        float* b = (float*)v;
        return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
    }

    internal static float Length(Vector3D* vector)
    {
        return sqrtf(SqrLength(vector));
    }

    internal static float SqrLength(Vector3D* vector)
    {
        float* a = (float*)vector;
        return a[0] * a[0] + a[1] * a[1] + a[2] * a[2];
    }

    /// <summary>
    /// Same scaling as the Vector2D version: (0, 3, 4) set to length 1 becomes (0, 0.6, 0.8), and a
    /// zero vector becomes NaN.
    /// </summary>
    internal static void SetLength(Vector3D* vector, float length)
    {
        float l = length / Length(vector);
        MultiplyAssign(vector, l);
    }

    internal static void Normalize(Vector3D* vector)
    {
        SetLength(vector, 1.0f);
    }

    /// <summary>
    /// Returns the angle between two vectors, from 0 to pi, as acos of the dot product over the
    /// product of lengths; for (1, 0, 0) and (0, 2, 0) the ratio is 0 and the result pi/2. A
    /// zero-length vector gives 0/0, and rounding can push the ratio just past 1; either makes acos
    /// return NaN, which is reported as 0.
    /// </summary>
    internal static float AngleInRadians(Vector3D* vector, Vector3D* v)
    {
        float cosOfAngle = Dot(vector, v);
        float divLength = Length(vector) * Length(v);
        float radians = acosf(cosOfAngle / divLength);

        if (_isnan(radians) != 0)
        {
            return 0.0f;
        }
        return radians;
    }

    /// <summary>
    /// Zeroes only the Vector3D at byte offset 24 of the face and leaves the rest of it as it was.
    /// </summary>
    internal static face* InitFace(face* f)
    {
        InitVector3D((Vector3D*)((byte*)f + 24));
        return f;
    }
}
