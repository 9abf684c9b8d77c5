// Stand-in for ProBuilder's pb_ShapeGenerator, pb_Constant and Axis: the plane shape the scripts generate.
using UnityEngine;

namespace ProBuilder2.Common
{
    /// <summary>The direction a generated plane faces.</summary>
    public enum Axis
    {
        Up
    }

    public static class pb_Constant
    {
        static Material defaultMaterial;

        /// <summary>ProBuilder's default face material (a blank material in the stand-in).</summary>
        public static Material DefaultMaterial
        {
            get
            {
                if (defaultMaterial == null)
                {
                    defaultMaterial = new Material();
                    defaultMaterial.name = "Default_Prototype";
                }
                return defaultMaterial;
            }
        }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>
        /// Makes a new scene GameObject "Plane" holding a pb_Object: a width by height plane centred
        /// on its origin, facing axis (Up: lying in the local XZ plane, width along x, height along z),
        /// cut into (widthCuts+1) by (heightCuts+1) quad faces, each with its own four vertices.
        /// smooth only matters to a render mesh and is ignored.
        /// </summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            int columns = System.Math.Max(widthCuts, 0) + 1;
            int rows = System.Math.Max(heightCuts, 0) + 1;
            float cellW = width / columns;
            float cellH = height / rows;
            float x0 = -width / 2f;
            float z0 = -height / 2f;

            Vector3[] vertices = new Vector3[columns * rows * 4];
            pb_Face[] faces = new pb_Face[columns * rows];
            int f = 0;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    float xa = x0 + c * cellW;
                    float xb = xa + cellW;
                    float za = z0 + r * cellH;
                    float zb = za + cellH;
                    int v = f * 4;
                    vertices[v] = new Vector3(xa, 0f, za);
                    vertices[v + 1] = new Vector3(xb, 0f, za);
                    vertices[v + 2] = new Vector3(xa, 0f, zb);
                    vertices[v + 3] = new Vector3(xb, 0f, zb);
                    faces[f] = new pb_Face(new int[] { v, v + 1, v + 2, v + 3 });
                    f++;
                }
            }

            GameObject go = new GameObject("Plane");
            pb_Object pb = go.AddComponent<pb_Object>();
            pb.SetGeometry(vertices, faces);
            return pb;
        }
    }
}
