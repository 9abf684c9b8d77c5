// Stand-in for ProGrids' Axis and SnapUnit enums (missing from the project's copy of pg_Enum.cs).
using System;

namespace ProGrids
{
    /// <summary>A grid axis; the values are those of ProGrids (NegY and NegZ are written in hex as 0x16 and 0x32).</summary>
    [Flags]
    public enum Axis
    {
        None = 0x0,
        X = 0x1,
        Y = 0x2,
        Z = 0x4,
        NegX = 0x8,
        NegY = 0x16,
        NegZ = 0x32
    }

    /// <summary>The unit a grid snaps to.</summary>
    public enum SnapUnit
    {
        Meter,
        Centimeter,
        Millimeter,
        Inch,
        Foot,
        Yard,
        Parsec
    }
}
