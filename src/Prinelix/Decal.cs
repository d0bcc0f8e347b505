/*
 * Builds a flat square grid mesh, centred on this transform, and drapes it over the terrain by
 * sampling the terrain height at each vertex. Start picks a terrain provider, waits one frame at a
 * time until LevelLoader stops loading, and then builds the mesh once. GenerateDecalMesh places
 * each vertex in world space, lifts it _offset above the terrain, converts it back to local space,
 * and assigns the result to this object's MeshFilter.
 */
using UnityEngine;
using System.Collections;

namespace Prinelix
{
    public class Decal : MonoBehaviour
    {
        private ITerrainProvider _terrain;

        [SerializeField]
        private float _size = 1.0f;
        [SerializeField]
        private float _offset = 0.03f;

        IEnumerator Start()
        {
            ITerrainProvider terrain = Singleton<StrandedWorld>.Instance;
            // Falling back to the null provider means GetHeight can be called below without a null
            // check.
            _terrain = terrain ?? NullObject<NullTerrainProvider>.Instance;

            // Wait until loading is complete before creating the mesh
            while (LevelLoader.IsLoading())
            {
                yield return null;
            }

            GenerateDecalMesh();
        }

        void GenerateDecalMesh()
        {
            Mesh decal = new Mesh();

            float fSize = _size;
            // Eight steps per side give 9 x 9 = 81 vertices and 8 x 8 x 2 = 128 triangles.
            int nNumStepsXY = 8;

            int nNumVertsX = nNumStepsXY + 1;
            int nNumVertsZ = nNumStepsXY + 1;
            int nNumVerts = nNumVertsX * nNumVertsZ;

            Vector3[] aVertices = new Vector3[nNumVerts];
            Vector2[] aUVs = new Vector2[nNumVerts];

            // For UVs
            Vector2 heightUVStep = new Vector2(1.0f / (nNumVertsZ - 1.0f), 1.0f / (nNumVertsX - 1.0f));

            // For creating vertices
            Vector3 heightStep = new Vector3(fSize / (nNumVertsZ - 1.0f), 1.0f, fSize / (nNumVertsX - 1.0f));

            for (int nZ = 0; nZ < nNumVertsX; ++nZ)
            {
                for (int nX = 0; nX < nNumVertsZ; ++nX)
                {
                    Vector3 vertIndex = new Vector3(nX, 0, nZ);
                    // With _size 1 the step is 0.125, so vertex (0,0) lands at local (-0.5, 0,
                    // -0.5) and vertex (8,8) at (0.5, 0, 0.5). The y of heightStep is multiplied
                    // by a zero index, so every local point starts at y 0.
                    Vector3 vertTileCoord = Vector3.Scale(heightStep, vertIndex) - new Vector3(fSize / 2, 0, fSize / 2);
                    Vector3 globalPos = transform.TransformPoint(vertTileCoord);

                    float realHeight = _terrain.GetHeight(globalPos);

                    // Height is sampled and offset in world space and then converted back, so the
                    // mesh follows the terrain even when the transform is moved or rotated.
                    aVertices[nX * nNumVertsZ + nZ] = transform.InverseTransformPoint(new Vector3(globalPos.x, realHeight + _offset, globalPos.z));
                    aUVs[nX * nNumVertsZ + nZ] = Vector2.Scale(new Vector2(nX, nZ), heightUVStep);
                }
            }

            decal.vertices = aVertices;
            decal.uv = aUVs;

            int numHorizWedgesPerRow = nNumStepsXY + 1;

            // Each grid cell takes six indices, two triangles that share the cell's diagonal
            // corners.
            int[] aTris = new int[nNumStepsXY * nNumStepsXY * 6];
            int nTriIndex = 0;
            for (int z = 0; z < nNumStepsXY; z++)
            {
                for (int x = 0; x < nNumStepsXY; x++)
                {
                    aTris[nTriIndex++] = (z) * numHorizWedgesPerRow + (x);
                    aTris[nTriIndex++] = (z) * numHorizWedgesPerRow + (x + 1);
                    aTris[nTriIndex++] = (z + 1) * numHorizWedgesPerRow + (x + 1);
                    aTris[nTriIndex++] = (z) * numHorizWedgesPerRow + (x);
                    aTris[nTriIndex++] = (z + 1) * numHorizWedgesPerRow + (x + 1);
                    aTris[nTriIndex++] = (z + 1) * numHorizWedgesPerRow + (x);
                }
            }

            decal.triangles = aTris;

            // Normals come from the draped shape. Tangents also use the UVs, which were assigned
            // above.
            decal.RecalculateNormals();
            decal.RecalculateTangents();

            // A MeshFilter must exist on this GameObject.
            GetComponent<MeshFilter>().mesh = decal;
        }
    }
}
