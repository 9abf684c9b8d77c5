/*
 * Builds a subdivided ProBuilder plane at start. Each frame it moves this object along a
 * Perlin-noise path and colors blue the face whose center is nearest, turning the previous face
 * white again.
 */
using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour
{
	pb_Object target;
	pb_Face nearest = null;
	public float travel = 50f;
	public float speed = 0.2f;

	void Start()
	{
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
		target.transform.position = new Vector3(travel / 2f, 0f, travel / 2f);
		target.ToMesh();
		target.Refresh();

		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
	}

	void Update()
	{
		float t = Time.time * speed;
		// PerlinNoise returns values near 0 to 1, so the path stays at height 2 and covers roughly
		// 0 to travel on X and Z.
		transform.position = new Vector3(Mathf.PerlinNoise(t, t) * travel, 2f, Mathf.PerlinNoise(t + 1f, t + 1f) * travel);

		if(target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}

		// FaceCenter works in the mesh's local space, so the world position is converted first.
		Vector3 pos_local = target.transform.InverseTransformPoint(transform.position);

		// Resets the last frame's face before searching, so only one face is blue.
		if(nearest != null)
			target.SetFaceColor(nearest, Color.white);

		int len = target.faces.Length;
		float dist = Mathf.Infinity;
		nearest = target.faces[0];

		for(int i = 0; i < len; i++)
		{
			float d = Vector3.Distance(pos_local, FaceCenter(target, target.faces[i]));

			if(d < dist)
			{
				dist = d;
				nearest = target.faces[i];
			}
		}

		target.SetFaceColor(nearest, Color.blue);
		target.RefreshColors();
	}

	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		Vector3[] v = pb.vertices;
		Vector3 center = Vector3.zero;

		foreach(int i in face.distinctIndices)
		{
			center.x += v[i].x;
			center.y += v[i].y;
			center.z += v[i].z;
		}

		// Each distinct vertex counts once in the average.
		float denom = face.distinctIndices.Length;
		center.x /= denom;
		center.y /= denom;
		center.z /= denom;
		return center;
	}
}
