/*
 * Builds one mesh of skid-mark strips from sections kept in a ring buffer of maxMarks entries.
 * AddSkidMark stores a section, links it to the index passed in from an earlier call, and returns
 * its own running index; passing -1 starts a new strip. LateUpdate rebuilds the whole mesh only on
 * frames when marks were added. It turns each linked pair into a quad whose alpha fades as the
 * predecessor ages.
 */
using UnityEngine;

[RequireComponent (typeof(MeshRenderer))]
[RequireComponent (typeof(MeshFilter))]
public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;						// maximum number of skidmarks to allow
	public float groundOffset = 0.02f;				// distance above ground to draw skidmarks
	public float minDistance = 0.1f;

	private int indexShift;
	/// <summary>
	/// Count of all marks ever added. It keeps rising past maxMarks, and taking it modulo maxMarks
	/// gives the buffer slot.
	/// </summary>
	private int numMarks;
	private markSection[] skidmarks;
	/// <summary>
	/// Set by AddSkidMark and cleared by LateUpdate, so the mesh is rebuilt at most once per frame.
	/// </summary>
	private bool updated;

	public virtual void Awake ()
	{
		// Sections are allocated up front and reused afterwards.
		skidmarks = new markSection [maxMarks];
		for (int i = 0; i < maxMarks; i++)
			skidmarks[i] = new markSection ();
		MeshFilter filter = GetComponent (typeof(MeshFilter)) as MeshFilter;
		if (filter.mesh == null)
			filter.mesh = new Mesh ();
	}

	public virtual int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		if (intensity > 1) intensity = 1; // clamp intensity between 0 - 1
		// A negative intensity adds nothing and returns -1, which starts a new strip on the
		// caller's next call.
		if (intensity < 0) return -1;

		// Overwrites the oldest slot once numMarks passes maxMarks. For example, with maxMarks
		// 1024, mark 1030 goes to slot 6.
		markSection curr = skidmarks[numMarks % maxMarks];
		curr.pos = pos + normal * groundOffset; // offset skidmarks from ground to prevent Z fighting
		curr.normal = normal;
		curr.intensity = intensity;
		curr.lastIndex = lastIndex;

		if (lastIndex != -1) {
			markSection last = skidmarks[lastIndex % maxMarks];
			Vector3 dir = curr.pos - last.pos;
			// across is perpendicular to both the travel direction and the normal; the edges sit
			// half the width to either side.
			Vector3 across = Vector3.Cross (dir, normal).normalized;
			curr.posl = curr.pos + across * width * 0.5f;
			curr.posr = curr.pos - across * width * 0.5f;
			curr.tangent = new Vector4 (across.x, across.y, across.z, 1);

			// update the previous section on a skidmark
			if (last.lastIndex == -1) {
				last.tangent = curr.tangent;
				last.posl = curr.pos + across * width * 0.5f;
				last.posr = curr.pos - across * width * 0.5f;
			}
		}

		numMarks++;
		updated = true;
		// Returned so the caller can pass it back as lastIndex for the next section.
		return numMarks - 1;
	}

	public virtual void LateUpdate ()
	{
		if (!updated) return;
		updated = false;

		MeshFilter filter = GetComponent (typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		mesh.Clear ();

		// count current meshes
		int counter = 0;
		// Counts linked sections whose predecessor lies within the last maxMarks marks; older
		// links are skipped.
		for (int i = 0; i < numMarks && i < maxMarks; i++) {
			if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks - maxMarks)
				counter++;
		}

		Vector3[] vertices = new Vector3[counter * 4];
		Vector3[] normals = new Vector3[counter * 4];
		Vector4[] tangents = new Vector4[counter * 4];
		Color[] colors = new Color[counter * 4];
		Vector2[] uv = new Vector2[counter * 4];
		int[] triangles = new int[counter * 6];

		// write to Meshes
		counter = 0;
		for (int z = 0; z < numMarks && z < maxMarks; z++) {
			if (skidmarks[z].lastIndex != -1 && skidmarks[z].lastIndex > numMarks - maxMarks) {
				markSection curr = skidmarks[z];
				markSection last = skidmarks[curr.lastIndex % maxMarks];

				vertices[counter * 4 + 0] = last.posl;
				vertices[counter * 4 + 1] = last.posr;
				vertices[counter * 4 + 2] = curr.posl;
				vertices[counter * 4 + 3] = curr.posr;

				normals[counter * 4 + 0] = last.normal;
				normals[counter * 4 + 1] = last.normal;
				normals[counter * 4 + 2] = curr.normal;
				normals[counter * 4 + 3] = curr.normal;

				tangents[counter * 4 + 0] = last.tangent;
				tangents[counter * 4 + 1] = last.tangent;
				tangents[counter * 4 + 2] = curr.tangent;
				tangents[counter * 4 + 3] = curr.tangent;

				// Alpha is 0 for a predecessor maxMarks marks old and 1 at half that age or newer.
				// For example, with maxMarks 1024 and numMarks 2048, lastIndex 1024 gives 0, 1280
				// gives 0.5 and 1536 gives 1.
				float alpha = Mathf.InverseLerp (numMarks - maxMarks, numMarks - maxMarks / 2, curr.lastIndex);

				colors[counter * 4 + 0] = new Color (0, 0, 0, last.intensity * alpha);
				colors[counter * 4 + 1] = new Color (0, 0, 0, last.intensity * alpha);
				colors[counter * 4 + 2] = new Color (0, 0, 0, curr.intensity * alpha);
				colors[counter * 4 + 3] = new Color (0, 0, 0, curr.intensity * alpha);

				uv[counter * 4 + 0] = new Vector2 (0, 0);
				uv[counter * 4 + 1] = new Vector2 (1, 0);
				uv[counter * 4 + 2] = new Vector2 (0, 1);
				uv[counter * 4 + 3] = new Vector2 (1, 1);

				// Two triangles per quad, written as (0,2,1) and (2,3,1) to set their winding.
				triangles[counter * 6 + 0] = counter * 4 + 0;
				triangles[counter * 6 + 2] = counter * 4 + 1;
				triangles[counter * 6 + 1] = counter * 4 + 2;
				triangles[counter * 6 + 3] = counter * 4 + 2;
				triangles[counter * 6 + 5] = counter * 4 + 1;
				triangles[counter * 6 + 4] = counter * 4 + 3;

				counter++;
			}
		}

		// Vertices are set before triangles, since Unity checks triangle indices against the
		// current vertex count.
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uv;
	}

	public virtual void Main ()
	{
	}
}
