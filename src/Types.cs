using System.Runtime.InteropServices;

// The editor's native types as Module1 sees them: plain blocks of the right size, read through float*.

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Vector2D
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct Vector3D
{
}

// x, y, z, w.
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct Quaternion
{
}

// 16 floats, column-major: M(row, col) is element row + col * 4.
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct Matrix4x4
{
}

// A Vector3D normal, then d.
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct Plane
{
}

// Its Vector3D normal at byte 24 is its last field.
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct face
{
}

// Pitch, yaw and roll at 0, 4 and 8; the eye at 16, the unturned eye at 28, the target at 40;
// the axes X, Y and Z at 88, 100 and 112; the fixed-up flag at 124.
[StructLayout(LayoutKind.Sequential, Size = 128)]
internal struct Camera
{
}

internal enum PlaneAxis
{
    X,
    Y,
    Z
}

// Native types of the wider editor that appear here only as pointers.
internal struct HDC__
{
}

internal struct HWND__
{
}

internal struct HGLRC__
{
}

internal struct tagPIXELFORMATDESCRIPTOR
{
}

internal struct BulletWrapperHelper
{
}

internal struct btVector3
{
}

internal struct btRigidBody
{
}

internal struct btGjkEpaPenetrationDepthSolver
{
}

internal struct btMinkowskiPenetrationDepthSolver
{
}

internal struct GIM_STANDARD_ALLOCATOR
{
}

internal struct btGImpactCollisionAlgorithm
{
    internal struct CreateFunc
    {
    }
}

internal struct btClock
{
}

internal struct CProfileNode
{
}
