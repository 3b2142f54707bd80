// A plain stand-in for Unity's UI: text and images that only hold what is shown.
namespace UnityEngine.UI;

public class Text : MonoBehaviour { public string text; }
public class Image : MonoBehaviour { public Sprite sprite; }
