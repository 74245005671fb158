// Stand-in for the Unity engine's UI (UnityEngine.UI) and scene management (UnityEngine.SceneManagement),
// written for this project because Unity can't be had here. A button calls its handler the way the editor
// wires it: a target component and the name of a public method on it.
using System.Reflection;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public FontStyle fontStyle;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Component onClickTarget;
        public string onClickMethod;

        public void Press() => onClickTarget.GetType()
            .GetMethod(onClickMethod, BindingFlags.Instance | BindingFlags.Public)
            .Invoke(onClickTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class ScrollRect : Component
    {
        public Vector2 velocity;
    }
}

namespace UnityEngine.SceneManagement
{
    // src/ only names this namespace; the example host builds the scene
    public static class SceneManager
    {
    }
}
