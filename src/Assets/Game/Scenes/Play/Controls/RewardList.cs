/*
 * Shows up to four rewards on child RewardListItem slots, which are found once and cached, hiding
 * unused slots and spacing the rest 85 units apart. More than four rewards are logged, and only
 * the first four are shown.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Behaviours;
using Assets.Game.Quests.Contracts;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Controls
{
public class RewardList : CachedBehaviour
{
    private List<RewardListItem> _items;
    private RectTransform _listRect;
    
    public void RefreshRewards(List<Reward> rewards)
    {
        if (this._items == null)
        {
            var items = new List<RewardListItem>();
            foreach (var item in base.gameObject.transform.GetComponentsInChildren<RewardListItem>())
                items.Add(item);
            this._items = items;
        }
        if (this._listRect == null) 
            this._listRect = base.gameObject.transform.GetComponent<RectTransform>();

        if (rewards.Count > 4) UnityEngine.Debug.LogException(new ArgumentOutOfRangeException("Rewards.Count > 4"));

        // Assumes at least four child slots exist; a slot shows only if its index is below the
        // reward count.
        for (int i = 0; i < 4; i++)
            _items[i].SetVisible(i <= rewards.Count - 1);

        const float Xstep = 85;
        // Start is -85 × n / 2 + 21.25: two rewards sit at -63.75 and 21.25, and four run from
        // -148.75 to 106.25.
        var startX = Xstep * Math.Min(4, rewards.Count) / 2f * -1 + Xstep / 4;
        for (int i = 0; i < Math.Min(4, rewards.Count); i++)
        {
            this._items[i].SetXPosition(startX + Xstep * i);
            this._items[i].SetReward(rewards[i].ToSprite(), rewards[i].Count);
        }
    }
}
}
