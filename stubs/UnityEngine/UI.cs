// Stand-in for Unity (UnityEngine.UI, UnityEngine.EventSystems, UIVertex): the uGUI components and mesh helpers the code uses.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return go != null && go.activeInHierarchy; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// Only stores the object in this stub; Unity also sends deselect to the old selection and
        /// select to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        /// <summary>
        /// Nothing here clears current when this object is disabled or destroyed, while Unity drops
        /// a disabled EventSystem from current.
        /// </summary>
        private void OnEnable()
        {
            if (current == null) current = this;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : UIBehaviour
    {
    }

    public class Button : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    // A mesh being built: vertices and triangle indices.
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return vertices.Count; } }

        public void Clear() { vertices.Clear(); indices.Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }

        // The vertices triangle by triangle, one per index.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }

        // Adds the vertices with indices counted from the first of them.
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indexes)
        {
            int start = vertices.Count;
            vertices.AddRange(verts);
            foreach (int i in indexes) indices.Add(start + i);
        }

        // Every three vertices make a triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int start = vertices.Count;
            vertices.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) indices.Add(start + i);
        }
    }
}
