// Stand-in for UnityEngine.LayerMask (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A bit mask of the 32 layers. The layer names are Unity's builtin ones plus the project's user layers
    /// (8 "ignoreNavMesh", 9 "enemieBody", 10 "hitEnemie").
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        int m_Mask;

        static readonly string[] names = BuildNames();

        static string[] BuildNames()
        {
            string[] n = new string[32];
            for (int i = 0; i < 32; i++) n[i] = "";
            n[0] = "Default";
            n[1] = "TransparentFX";
            n[2] = "Ignore Raycast";
            n[4] = "Water";
            n[5] = "UI";
            n[8] = "ignoreNavMesh";
            n[9] = "enemieBody";
            n[10] = "hitEnemie";
            return n;
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        /// <summary>The layer's index, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < 32; i++)
                if (names[i] == layerName) return i;
            return -1;
        }
    }
}
