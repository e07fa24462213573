// A plain stand-in for the Unity engine's UI components, only as far as src/Controller.cs and the
// example call them.
namespace UnityEngine.UI {

    public class Text : Component {

        public string text;
    }

    public class Image : Component {

        public Sprite sprite;
        public Color color;
    }

    public class Button : Component {
    }
}
