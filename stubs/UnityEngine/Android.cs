// Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject): the plain stand-in of the Android host
// app. Each call is recorded, so the host's side can be seen; no Java runs here. The host answers only where the plug
// reads an answer: an object of the host's for an object (the activity, a manager's instance), the fields of the
// values it was made with (LatLng, Point), and the AMap view's camera, which keeps what the plug moves it to (centre,
// bearing, zoom, size) and projects a coordinate to its screen point with it, north up at bearing 0. Anything else
// answers the type's default. The host calls the plug back with UnitySendMessage: the Player's `send` command.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The calls made on the host's objects, as "Class.method(args)".</summary>
        public static readonly List<string> HostCalls = new List<string>();
        // The map view's camera.
        static double s_Lat, s_Lng;
        static float s_Bearing, s_Tilt, s_Zoom;
        static int s_Width, s_Height;
        // The fields of the host's values, in the order they are made with.
        static readonly Dictionary<string, string[]> Fields = new Dictionary<string, string[]>
        {
            { "com.amap.api.maps.model.LatLng", new[] { "latitude", "longitude" } },
            { "android.graphics.Point", new[] { "x", "y" } },
            { "com.amap.api.maps.model.CameraPosition", new[] { "tilt", "bearing" } },
        };
        readonly string m_ClassName;
        readonly object[] m_Args;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; m_Args = args ?? new object[0]; }
        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Answer(methodName, args), Named(methodName)); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Answer(methodName, args), Named(methodName)); }
        public T Get<T>(string fieldName)
        {
            string[] names;
            int i = Fields.TryGetValue(m_ClassName, out names) ? Array.IndexOf(names, fieldName) : -1;
            return As<T>(i >= 0 ? m_Args[i] : null, fieldName);
        }
        public T GetStatic<T>(string fieldName) { return As<T>(null, fieldName); }
        public void Dispose() { }
        public override string ToString() { return m_ClassName + (m_Args.Length > 0 ? "(" + string.Join(",", Array.ConvertAll(m_Args, a => Convert.ToString(a))) + ")" : ""); }
        // A class's getInstance() gives its instance; another answer is named after what gave it.
        string Named(string methodName) { return methodName == "getInstance" ? m_ClassName : methodName; }

        internal static void Reset()
        {
            HostCalls.Clear();
            s_Lat = s_Lng = 0;
            s_Bearing = s_Tilt = s_Zoom = 0;
            s_Width = s_Height = 0;
        }

        object Answer(string methodName, object[] args)
        {
            args = args ?? new object[0];
            HostCalls.Add(m_ClassName + "." + methodName + "(" + string.Join(",", Array.ConvertAll(args, a => Convert.ToString(a))) + ")");
            switch (methodName)
            {
                case "Init": s_Tilt = F(args[1]); s_Bearing = F(args[2]); s_Zoom = F(args[3]); return null;
                case "setSize": s_Width = Convert.ToInt32(args[0]); s_Height = Convert.ToInt32(args[1]); return null;
                // CameraUpdateFactory's updates, applied by moveCamera.
                case "newLatLng": case "changeBearing": case "changeTilt": case "zoomBy": return new AndroidJavaObject(methodName, args);
                case "moveCamera": ((AndroidJavaObject)args[0]).Apply(); return null;
                case "getCameraPosition": return new AndroidJavaObject("com.amap.api.maps.model.CameraPosition", s_Tilt, s_Bearing);
                case "toScreenLocation": return ToScreen(((AndroidJavaObject)args[0]).Get<double>("latitude"), ((AndroidJavaObject)args[0]).Get<double>("longitude"));
                default: return null;
            }
        }
        void Apply()
        {
            switch (m_ClassName)
            {
                case "newLatLng": s_Lat = ((AndroidJavaObject)m_Args[0]).Get<double>("latitude"); s_Lng = ((AndroidJavaObject)m_Args[0]).Get<double>("longitude"); break;
                case "changeBearing": s_Bearing = F(m_Args[0]); break;
                case "changeTilt": s_Tilt = F(m_Args[0]); break;
                case "zoomBy": s_Zoom += F(m_Args[0]); break;
            }
        }
        // The screen point (from the top left) of a coordinate: the camera's centre in the middle of the view, metres
        // per pixel by the zoom level, turned by the bearing.
        static AndroidJavaObject ToScreen(double latitude, double longitude)
        {
            double metersPerPixel = 156543.03392 * Math.Cos(s_Lat * Math.PI / 180) / Math.Pow(2, s_Zoom);
            double east = (longitude - s_Lng) * 96405.2 / metersPerPixel, north = (latitude - s_Lat) * 111319.5 / metersPerPixel;
            double cos = Math.Cos(s_Bearing * Math.PI / 180), sin = Math.Sin(s_Bearing * Math.PI / 180);
            return new AndroidJavaObject("android.graphics.Point", (int)Math.Round(s_Width / 2 + east * cos - north * sin), (int)Math.Round(s_Height / 2 - east * sin - north * cos));
        }
        static float F(object o) { return Convert.ToSingle(o); }
        static T As<T>(object value, string name)
        {
            if (value == null) return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
