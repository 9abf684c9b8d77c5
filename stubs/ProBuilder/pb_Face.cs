// Stand-in for ProBuilder's pb_Face (one face of a pb_Object): its vertex indices and color.
using UnityEngine;

namespace ProBuilder2.Common
{
    public class pb_Face
    {
        readonly int[] distinct;

        internal pb_Face(int[] distinctIndices)
        {
            distinct = distinctIndices;
        }

        /// <summary>The indices into pb_Object.vertices of this face's vertices, each once.</summary>
        public int[] distinctIndices
        {
            get { return distinct; }
        }

        /// <summary>The color SetFaceColor gave it (white until then).</summary>
        public Color color = Color.white;
    }
}
