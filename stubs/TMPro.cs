// Stand-in for TextMesh Pro: its UI text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}
