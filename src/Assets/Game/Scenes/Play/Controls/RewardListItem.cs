/*
 * Displays one reward entry as a sprite with a count, and lets callers reposition it horizontally
 * or hide it. The Image and Text components are looked up on the first SetReward call and cached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Scenes.Play.Controls
{
    public class RewardListItem : MonoBehaviour
    {
        private Image _img;
        private Text _countText;

        public void SetXPosition(float x)
        {
            // Only x changes; the current local y is kept.
            gameObject.transform.localPosition = new Vector2(x, gameObject.transform.localPosition.y);
        }

        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        public void SetReward(Sprite sprite, int count)
        {
            if (_img == null)
            {
                _img = gameObject.transform.GetComponent<Image>();
            }
            if (_countText == null)
            {
                // Needs a direct child named "Count" that has a Text component.
                _countText = gameObject.transform.FindChild("Count").GetComponent<Text>();
            }
            _img.sprite = sprite;
            _img.SetNativeSize();
            // A count of 3 shows as "x3".
            _countText.text = "x" + count;
        }
    }
}
