/*
 * Recolors the mesh of a UI graphic after it is built, as a mesh effect that Unity UI calls
 * through ModifyMesh. With isMid set, each four-vertex quad is split at the midpoints of two
 * opposite edges, and those new vertices take the chosen color, so the color peaks along a center
 * line while the corners keep theirs. Otherwise the whole triangle stream is shaded linearly along
 * x or y, by mDirection, from the first vertex's color to the chosen color. Both paths clear the
 * helper and refill it with the rebuilt vertices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GradientIamge : BaseMeshEffect
{
    /// <summary>
    /// Axis of the linear gradient; it is read only when isMid is false.
    /// </summary>
    [SerializeField]
    private Direction mDirection;

    [SerializeField]
    private Color color = Color.white;

    /// <summary>
    /// Chooses between the center-band split (true) and the edge-to-edge linear gradient (false).
    /// </summary>
    [SerializeField]
    private bool isMid = true;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }
        // An empty mesh has nothing to rebuild, and this also keeps both branches from reading a
        // first vertex that does not exist.
        if (vh.currentVertCount == 0)
        {
            return;
        }
        if (isMid)
        {
            //              ----------
            //      middleLeft       middleRight
            //              ----------

            List<UIVertex> vertexList = new List<UIVertex>();
            // Steps four vertices at a time, so the mesh must be made of quads; the output holds
            // six vertices per quad.
            for (int i = 0; i < vh.currentVertCount; i+=4)
            {
                UIVertex vertex0 = new UIVertex();
                UIVertex vertex1 = new UIVertex();
                UIVertex vertex2 = new UIVertex();
                UIVertex vertex3 = new UIVertex();
                vh.PopulateUIVertex(ref vertex0, i);
                vh.PopulateUIVertex(ref vertex1, i + 1);
                vh.PopulateUIVertex(ref vertex2, i + 2);
                vh.PopulateUIVertex(ref vertex3, i+3);

                UIVertex vertexMiddleLeft = new UIVertex();
                // Midpoint of the edge from vertex1 to vertex2; uv0 is averaged the same way so
                // the texture keeps mapping, while normal and tangent are borrowed from vertex0.
                vertexMiddleLeft.position = (vertex1.position + vertex2.position)/2;
                vertexMiddleLeft.uv0 = (vertex1.uv0 + vertex2.uv0) / 2;
                vertexMiddleLeft.color = color;
                vertexMiddleLeft.normal = vertex0.normal;
                vertexMiddleLeft.tangent = vertex0.tangent;

                UIVertex vertexMiddleRight = new UIVertex();
                vertexMiddleRight.position = (vertex0.position + vertex3.position) / 2;
                vertexMiddleRight.uv0 = (vertex0.uv0 + vertex3.uv0) / 2;
                vertexMiddleRight.color = color;
                vertexMiddleRight.normal = vertex0.normal;
                vertexMiddleRight.tangent = vertex0.tangent;


                // Order per quad is v0, v1, midA, v2, v3, midB, which gives the offsets 0 to 5
                // that the index loop below relies on.
                vertexList.Add(vertex0);
                vertexList.Add(vertex1);
                vertexList.Add(vertexMiddleLeft);

                vertexList.Add(vertex2);
                vertexList.Add(vertex3);
                vertexList.Add(vertexMiddleRight);
            }
            List<int> indices = new List<int>();
            for (int i = 0; i < vertexList.Count; i += 6)
            {
                // Four triangles per quad: (0,1,2), (0,2,5), (2,3,4), (2,4,5). The first two fill
                // the side holding v0 and v1, the last two the side holding v2 and v3, both split
                // along the line from midA (2) to midB (5); for the second quad every index is
                // shifted by 6.
                indices.Add(i);
                indices.Add(i + 1);
                indices.Add(i + 2);
                indices.Add(i + 0);
                indices.Add(i + 2);
                indices.Add(i + 5);
                indices.Add(i + 2);
                indices.Add(i + 3);
                indices.Add(i + 4);
                indices.Add(i + 2);
                indices.Add(i + 4);
                indices.Add(i + 5);
            }
            // Clearing first matters, or the new vertices would be appended after the old ones.
            vh.Clear();
            vh.AddUIVertexStream(vertexList, indices);
        }
        else
        {
            List<UIVertex> vertexList = new List<UIVertex>();
            vh.GetUIVertexStream(vertexList);
            if (vertexList == null || vertexList.Count == 0)
            {
                return;
            }
            // Captured before any recoloring, so it is the original color of the first stream
            // vertex.
            Color startColor = vertexList[0].color;
            float minX = vertexList[0].position.x, maxX = vertexList[0].position.x;
            float minY = vertexList[0].position.y, maxY = vertexList[0].position.y;
            for (int i = 1; i < vertexList.Count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > maxY)
                {
                    maxY = y;
                }
                else if (y < minY)
                {
                    minY = y;
                }

                float x = vertexList[i].position.x;
                if (x > maxX)
                {
                    maxX = x;
                }
                else if (x < minX)
                {
                    minX = x;
                }
            }

            // Ratio is the vertex position between the bounds on the chosen axis: with minY -50
            // and maxY 50, a vertex at y 0 gets 0.5 and a color halfway between startColor and
            // color.
            for (int i = 0; i < vertexList.Count; i++)
            {
                UIVertex vertex = vertexList[i];
                float ratio = 0f;
                if (mDirection == Direction.Vertical)
                {
                    ratio = (vertex.position.y - minY) / (maxY - minY);
                }
                else
                {
                    ratio = (vertex.position.x - minX) / (maxX - minX);
                }
                vertex.color = Color.Lerp(startColor, color, ratio);
                vertexList[i] = vertex;
            }

            vh.Clear();
            // GetUIVertexStream yields three vertices per triangle, so the list goes back as a
            // triangle stream.
            vh.AddUIVertexTriangleStream(vertexList);
        }
    }


    /// <summary>
    /// Vertical measures along y; any other value measures along x.
    /// </summary>
    private enum Direction
    {
        Vertical,
        Horizontal
    }
}
