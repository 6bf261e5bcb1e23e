// Stand-in for UnityEngine (Unity engine): Gizmos. Editor drawing; draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
