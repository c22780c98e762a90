/*
 * Stand-in for Unity's UI library: texts, images and buttons keep what the game sets on them;
 * nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;

        /// <summary>The image the button draws with, on its own object.</summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}
