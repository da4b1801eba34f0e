// Stand-in for UnityEngine.Camera: a plain perspective (or orthographic) projection onto the 720x1280 screen from the
// camera's transform; nothing is drawn. Camera.main is the first enabled live camera tagged "MainCamera".
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        /// <summary>
        /// Unity exposes this through nearClipPlane and also keeps a far plane; here neither is
        /// public, and this value only sets where ScreenPointToRay starts its rays.
        /// </summary>
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] int m_CullingMask = -1;
        [SerializeField] CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
        [SerializeField] Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        /// <summary>
        /// Unity's aspect is public and can be set; here it is private and always Screen.width over
        /// Screen.height, so a 720 by 1280 screen gives 0.5625.
        /// </summary>
        float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in Engine.SceneObjects(typeof(Camera))) if (((Camera)o).enabled) list.Add((Camera)o);
                return list.ToArray();
            }
        }

        // The point at the given depth in front of the camera, in camera space, for a screen point.
        Vector3 CameraSpace(Vector3 screen, float depth)
        {
            float nx = 2f * screen.x / Screen.width - 1f, ny = 2f * screen.y / Screen.height - 1f;
            if (m_Orthographic) return new Vector3(nx * m_OrthographicSize * aspect, ny * m_OrthographicSize, depth);
            float t = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(nx * t * aspect * depth, ny * t * depth, depth);
        }
        Vector3 ToWorld(Vector3 cameraSpace) { return transform.position + transform.rotation * cameraSpace; }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ToWorld(CameraSpace(position, position.z)); }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ToWorld(CameraSpace(position, m_NearClipPlane));
            Vector3 dir = m_Orthographic ? transform.forward : near - transform.position;
            return new Ray(near, dir);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hw = m_Orthographic ? m_OrthographicSize * aspect : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * aspect * v.z;
            float hh = m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            return new Vector3((v.x / hw + 1f) * 0.5f * Screen.width, (v.y / hh + 1f) * 0.5f * Screen.height, v.z);
        }
    }
}
