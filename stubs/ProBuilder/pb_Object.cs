// Stand-in for ProBuilder's pb_Object (an editable mesh component): keeps faces, vertices, face materials and colors; renders nothing.
using UnityEngine;

namespace ProBuilder2.Common
{
    /// <summary>
    /// An editable mesh: vertices in local space and faces indexing them. There is no render mesh
    /// in the stand-in, so ToMesh, Refresh and RefreshColors have nothing to build.
    /// </summary>
    public class pb_Object : MonoBehaviour
    {
        pb_Face[] faceList = new pb_Face[0];
        Vector3[] vertexList = new Vector3[0];

        /// <summary>The faces.</summary>
        public pb_Face[] faces
        {
            get { return faceList; }
        }

        /// <summary>The vertices, in the object's local space.</summary>
        public Vector3[] vertices
        {
            get { return vertexList; }
        }

        internal void SetGeometry(Vector3[] v, pb_Face[] f)
        {
            vertexList = v;
            faceList = f;
        }

        /// <summary>Gives the faces the material: nothing is rendered, so it is not kept.</summary>
        public void SetFaceMaterial(pb_Face[] faces, Material material)
        {
        }

        /// <summary>Colors the face (read it back with face.color).</summary>
        public void SetFaceColor(pb_Face face, Color color)
        {
            face.color = color;
        }

        /// <summary>Rebuilds the render mesh from the faces (no render mesh in the stand-in).</summary>
        public void ToMesh()
        {
        }

        /// <summary>Recomputes the mesh's derived data (no render mesh in the stand-in).</summary>
        public void Refresh()
        {
        }

        /// <summary>Sends the face colors to the render mesh (no render mesh in the stand-in).</summary>
        public void RefreshColors()
        {
        }
    }
}
