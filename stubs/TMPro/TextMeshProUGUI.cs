// Stand-in for TextMesh Pro's TextMeshProUGUI (TextMesh Pro is not part of this repo).
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
