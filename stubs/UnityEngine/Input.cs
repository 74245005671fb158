// Stand-in for the Unity engine (UnityEngine), written for this project because Unity can't be had here:
// the mouse, an orthographic camera on a 1920x1080 screen, 2D colliders and sprites (blank placeholders: no art here).
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public class Camera : Component
    {
        const float ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5;

        float UnitsPerPixel => 2 * orthographicSize / ScreenHeight;

        public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position +
            new Vector3((screen.x - ScreenWidth / 2) * UnitsPerPixel, (screen.y - ScreenHeight / 2) * UnitsPerPixel, screen.z);

        public Vector3 WorldToScreenPoint(Vector3 world) => new Vector3(
            (world.x - transform.position.x) / UnitsPerPixel + ScreenWidth / 2,
            (world.y - transform.position.y) / UnitsPerPixel + ScreenHeight / 2, world.z - transform.position.z);
    }

    // a box of size x localScale around the object's position
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            Vector3 center = transform.position;
            Vector3 scale = transform.localScale;
            return System.Math.Abs(point.x - center.x) <= size.x * System.Math.Abs(scale.x) / 2
                && System.Math.Abs(point.y - center.y) <= size.y * System.Math.Abs(scale.y) / 2;
        }
    }

    public static class Physics2D
    {
        // the lowest z wins, as in Unity
        public static Collider2D OverlapPoint(Vector2 point) => PlayerLoop.SceneObjects
            .Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<Collider2D>())
            .Where(c => c != null && c.Contains(point))
            .OrderBy(c => c.transform.position.z)
            .FirstOrDefault();
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public enum FontStyle
    {
        Normal,
        BoldAndItalic
    }
}
