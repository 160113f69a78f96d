/*
 * Scrollable intro-scene list that reuses a pool of list item objects. RefreshLevels fills it with
 * the levels of one tothem's range, and RefreshTothems fills it with every tothem except Castle.
 * Both first call CheckListItems, which grows the pool from a prefab, shows exactly the needed
 * items, hides the rest and sets the content height. Items are never destroyed, only deactivated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Behaviours;
using Assets.Game.Contracts;
using Assets.Game.Enums;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Intro.Controls
{
    public class ListBehaviour :CachedBehaviour
    {
        /// <summary>
        /// The prefab and its rect are loaded on first use and kept for later calls.
        /// </summary>
        private GameObject _listItemPrefub;
        private RectTransform _listItemPrefubRect;
        private RectTransform _rect;
        /// <summary>
        /// Pool of item behaviours; index i holds the i-th visible row.
        /// </summary>
        private List<ListItemBehaviour> _items = new List<ListItemBehaviour>();

        public void RefreshLevels(TothemInfo tothem)
        {
            // Passed to each item so it can compare its level with the player's progress.
            int firstNotCompletedLevel = GamePrefs.Levels.GetFirstNotComplitedLevel();
            var range = LevelRange.FromTothem(tothem.TothemType);

            CheckListItems(range.LevelCount);
            Debug.Log("AAAAAAA" + range.LevelCount);
            for (int i = 0; i < range.LevelCount; i++)
            {
                // Item i gets its list position and the absolute level number range.LevelFrom + i.
                _items[i].SetAsLevel(i, range.LevelFrom + i, firstNotCompletedLevel);
            }
        }

        public void RefreshTothems(Dictionary<TothemType, TothemInfo> tothems)
        {
            // One slot fewer than the dictionary holds, because the Castle entry is skipped below.
            CheckListItems(tothems.Count - 1);

            var i = 0;
            foreach (var pair in tothems)
            {
                if(pair.Key == TothemType.Castle)
                {
                    continue;
                }

                _items[i].SetAsTothem(i, pair.Value);
                // i counts only the tothems shown, so skipping Castle leaves no gap.
                i++;
            }
        }

        private void CheckListItems(int listItemCount)
        {
            if(_rect == null)
            {
                // Looked up once and cached.
                _rect = this.gameObject.transform.GetComponent<RectTransform>();
            }

            if (_listItemPrefub == null)
            {
                _listItemPrefub = UnityEngine.Resources.Load<GameObject>("Scenes/Road/Prefabs/ListItem");
                _listItemPrefubRect = _listItemPrefub.GetComponent<RectTransform>();
            }

            // The grow branch creates only the missing items, e.g. 5 existing and 12 needed
            // creates 7.
            if(listItemCount > _items.Count)
            {
                var limit = listItemCount - _items.Count;
                for (int i = 0; i < limit; i++)
                {
                    Transform tempItem = ((GameObject)UnityEngine.GameObject.Instantiate(_listItemPrefub)).transform;
                    tempItem.SetParent(this.gameObject.transform);
                    // Parenting with the world position kept can change the local scale, so it is
                    // reset to one.
                    tempItem.localScale = Vector3.one;
                    tempItem.gameObject.name = "Level";
                    _items.Add(tempItem.GetComponent<ListItemBehaviour>());
                }
            }
            else
            {
                // The shrink branch hides surplus items instead of destroying them, so they can be
                // reused.
                for (int i = listItemCount; i < _items.Count; i++)
                {
                    _items[i].gameObject.SetActive(false);
                }
            }
            // Reactivates the first items, which an earlier, shorter list may have hidden.
            for (int i = 0; i < listItemCount; i++)
            {
                _items[i].gameObject.SetActive(true);
            }

            // Height is the row count times the prefab's height, e.g. 15 rows of 100 gives 1500;
            // width is kept.
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.x, listItemCount * _listItemPrefubRect.sizeDelta.y);
        }
    }
}
