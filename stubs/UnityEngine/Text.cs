// Stand-in for the Unity engine's UI text: only the string it shows.
namespace UnityEngine.UI;

public class Text {
    public string text;
}
