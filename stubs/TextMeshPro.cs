// A plain stand-in for TextMeshPro, not its code: the one member the game's scripts set.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour { public string text; }
}
