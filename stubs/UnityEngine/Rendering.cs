// Stand-in for Unity's rendering holders in UnityEngine (the engine is not rebuilt): Renderer, SkinnedMeshRenderer, Material, Texture, Sprite, TextMesh hold the values the code sets and reads; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture()
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Texture m_MainTexture;
        private Vector2 m_MainTextureOffset;

        /// <summary>
        /// Gives a material with no shader and no properties; Unity's Material has no such
        /// parameterless constructor and needs a Shader or another Material to copy from.
        /// </summary>
        public Material()
        {
        }

        public Material(Material source)
        {
            m_Name = source.m_Name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_MainTexture = source.m_MainTexture;
            m_MainTextureOffset = source.m_MainTextureOffset;
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_MainTextureOffset; }
            set { m_MainTextureOffset = value; }
        }

        // 未设置过的颜色属性为白色
        public Color GetColor(string name)
        {
            Color c;
            if (m_Colors.TryGetValue(name, out c))
            {
                return c;
            }
            return Color.white;
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        private bool m_RendererEnabled = true;
        private int m_SortingOrder;
        // 共享材质（默认一个空白材质，像预制体里的渲染器一样）
        private Material[] m_SharedMaterials = new Material[] { new Material() };
        // 第一次取 material/materials 时复制一份本渲染器自己的材质（同 Unity）；复制出的对象重新复制
        [NonSerialized]
        private bool m_Instanced;

        public bool enabled
        {
            get { return m_RendererEnabled; }
            set { m_RendererEnabled = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0)
                {
                    m_SharedMaterials = new Material[1];
                }
                m_SharedMaterials[0] = value;
            }
        }

        public Material material
        {
            get
            {
                Instance();
                return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null;
            }
            set
            {
                Instance();
                sharedMaterial = value;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_SharedMaterials.Clone();
            }
            set
            {
                m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instanced = true;
            }
        }

        private void Instance()
        {
            if (m_Instanced)
            {
                return;
            }
            m_Instanced = true;
            Material[] own = new Material[m_SharedMaterials.Length];
            for (int i = 0; i < own.Length; i++)
            {
                Material m = m_SharedMaterials[i];
                if (m != null)
                {
                    own[i] = new Material(m);
                    own[i].m_Name = m.m_Name + " (Instance)";
                }
            }
            m_SharedMaterials = own;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        private string m_Text = "";
        private Color m_Color = Color.white;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
