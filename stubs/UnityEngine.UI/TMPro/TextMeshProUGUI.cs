// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro): a TextMesh Pro text in a UI canvas.
namespace TMPro
{
    /// <summary>TextMesh Pro text drawn by a Canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
