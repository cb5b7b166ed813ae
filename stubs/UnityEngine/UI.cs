// Stand-in for the Unity engine: the UI texts that the game's menus and console read and write.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
