// Stand-in for Unity's UnityEngine.Camera (the engine is not rebuilt): no image, but a real perspective projection from the camera's transform, the Screen size and fieldOfView.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float m_FieldOfView = 60f;
        private float m_Aspect = -1f;   // < 0: Screen.width / Screen.height
        /// <summary>
        /// Fixed at Unity's default of 0.3; unlike Unity, there is no nearClipPlane property to
        /// change it.
        /// </summary>
        private const float k_NearClipPlane = 0.3f;

        // 第一个激活的、标记为 MainCamera 的相机；没有则取第一个相机
        public static Camera main
        {
            get
            {
                Camera[] cams = FindObjectsOfType<Camera>();
                Camera first = null;
                for (int i = 0; i < cams.Length; i++)
                {
                    Camera c = cams[i];
                    if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                // Unity returns null when no enabled camera is tagged MainCamera; this stub falls
                // back to the first active camera, and then to any camera even if it is disabled.
                if (first == null && cams.Length > 0)
                {
                    first = cams[0];
                }
                return first;
            }
        }

        // 竖直视角（度）
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        /// <summary>
        /// Always the full screen; Unity's pixelWidth and pixelHeight follow the camera's viewport
        /// rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // 在深度 depth 处视口半高
        private float HalfHeight(float depth)
        {
            return depth * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        // 世界点 -> 视口 (0..1, 0..1, 离相机的深度)
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float depth = local.z;
            float halfH = HalfHeight(depth);
            float halfW = halfH * aspect;
            if (halfH == 0f)
            {
                return new Vector3(0.5f, 0.5f, depth);
            }
            return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, depth);
        }

        // 视口 (0..1, 0..1, 深度) -> 世界点
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float depth = position.z;
            float halfH = HalfHeight(depth);
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, depth);
            return t.position + t.rotation * local;
        }

        // 屏幕像素（左下角为原点），z 为深度
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        // 起点在近裁剪面上
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, k_NearClipPlane));
            return new Ray(origin, origin - transform.position);
        }
    }
}
