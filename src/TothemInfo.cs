/*
 * Controls one totem marker on the map. RefreshState shows its star icon when all its stars are
 * earned, and shows its road and image only once the first uncompleted level has reached the
 * totem's level range.
 */
using Assets.Game.Behaviours;
using Assets.Game.Enums;
using Assets.Game.Contracts;
using Assets.Game.Tools;
using UnityEngine;

public class TothemInfo : CachedBehaviour
{
    public TothemType TothemType;
    public GameObject Road;
    public GameObject StarsIcons;

    private Sprite _sprite;
    private UnityEngine.UI.Image _img;

    /// <summary>
    /// Read once from the Image child and cached, so a later sprite change on that child is not
    /// seen here.
    /// </summary>
    public Sprite Sprite
    {
        get
        {
            if (_sprite == null)
            {
                _sprite = gameObject.transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite;
            }

            return _sprite;
        }
    }

    public void RefreshState()
    {
        if (_img == null)
        {
            _img = gameObject.transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>();
        }

        StarsIcons.SetActive(GamePrefs.Levels.AllStarsComplete(TothemType));

        LevelRange range = LevelRange.FromTothem(TothemType);

        // For example, if this totem's range starts at level 32 and the first uncompleted level is
        // 20, the road and image stay hidden.
        if (GamePrefs.Levels.GetFirstNotComplitedLevel() < range.LevelFrom)
        {
            Road.SetActive(false);
            _img.enabled = false;
        }
        else
        {
            Road.SetActive(true);
            _img.enabled = true;
        }

        // The castle image stays visible whatever the progress, while its road still follows the
        // rule above.
        if (TothemType == TothemType.Castle)
        {
            _img.enabled = true;
        }
    }
}
