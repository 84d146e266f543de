using UnityEngine;

public class PlanetObstacles : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh; // Get the mesh.
        MeshCollider meshcol = GetComponent<MeshCollider>();

        Vector3[] vertices = mesh.vertices; // Get the vertices.
        Vector3[] normals = mesh.normals; // Get the normals.

        for (int i = 0; i < vertices.Length; i++)
        {
            // Rewrite the vertices.
            vertices[i] -= new Vector3(Random.Range(-25, 25), Random.Range(-25, 25), Random.Range(-25, 25)) * Time.deltaTime;
        }

        mesh.vertices = vertices; // Reassign the vertices.
        mesh.normals = normals; // Reassign the normals.
        mesh.RecalculateNormals(); // Recalculate normals, you could also use the old ones, but this is better.
        mesh.RecalculateBounds(); // Recalculate bounds.
        meshcol.sharedMesh = mesh; // Assign the new mesh to the collider.
    }

    // Update is called once per frame
    void Update()
    {
    }
}
