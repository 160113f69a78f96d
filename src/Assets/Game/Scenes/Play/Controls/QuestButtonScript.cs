/*
 * Every 15 to 29 seconds, re-chosen at random after each check, plays the quest animation from its
 * start if any quests have rewards waiting. The first Update checks at once, because the last
 * check time starts at its default value.
 */
using System;
using Assets.Game.Behaviours;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Controls
{
public class QuestButtonScript : CachedBehaviour
{
    private DateTime _prevCheckTime;
    private int _nextCheckSeconds = 15;
    private static System.Random rnd = new System.Random();
    public void Update()
    {
        if ((DateTime.Now - _prevCheckTime).TotalSeconds < _nextCheckSeconds) return;
        if (GamePrefs.Quest.HasRewardedQuests)
            this.PlayHasQuests();
        _prevCheckTime = DateTime.Now;
        _nextCheckSeconds = rnd.Next(15, 30);
    }

    public void PlayHasQuests()
    {
        base.Cache.FromCache<Animator>(string.Empty).Play("QuestAnimation", -1, 0f);
    }

    public void PlayHasNotQuests()
    {
        base.Cache.FromCache<Animator>(string.Empty).Play("Root");
    }
}
}
