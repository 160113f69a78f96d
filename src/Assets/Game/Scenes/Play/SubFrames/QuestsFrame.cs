/*
 * Rebuilds the scrolling quest list from GamePrefs.Quest.Quests on every Refresh and on the
 * QuestRefresh event. It removes the old items and puts LevelOfTheDay and RateUs quests first. It
 * then sizes the container and stacks one QuestItemPrefub instance per quest from the top down.
 * Back closes the list through the GameFrame found on the frame stack.
 */
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Quests.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class QuestsFrame : FrameBase
    {
        /// <summary>
        /// Event name that makes the list rebuild.
        /// </summary>
        public const string QuestRefreshLabel = "QuestRefresh";

        public int QuestYOffset;
        public GameObject QuestItemPrefub;
        private Transform _questBodyTransform;

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    GetFrameFromStack<GameFrame>().HideQuests();
                    break;

                case QuestRefreshLabel:
                    RefreshQuests();
                    break;
            }
        }

        public override void Activate()
        {
            GooglePlayAnalitics.ShowView(ViewType.Quests);
        }

        public override void Refresh()
        {
            RefreshQuests();
        }

        private void RefreshQuests()
        {
            if (_questBodyTransform == null)
            {
                _questBodyTransform = gameObject.transform.FindChild("DockingContainer/QuestBody");
            }

            // Destroy does not remove objects at once, so DetachChildren right after it takes the
            // old items out of the hierarchy before the new ones are added.
            for (var i = _questBodyTransform.childCount - 1; i >= 0; i--)
            {
                Destroy(_questBodyTransform.GetChild(i).gameObject);
            }
            _questBodyTransform.DetachChildren();
            var quests = new System.Collections.Generic.List<Quests.Base.QuestBase>();

            var gamePlayQuests = GamePrefs.Quest.Quests;

            // Two passes keep the original order inside each group while moving the pinned quest
            // types to the top.
            foreach (var quest in gamePlayQuests)
            {
                if (quest.Type == QuestType.LevelOfTheDay || quest.Type == QuestType.RateUs)
                {
                    quests.Add(quest);
                }
            }

            foreach (var quest in gamePlayQuests)
            {
                if (quest.Type != QuestType.LevelOfTheDay && quest.Type != QuestType.RateUs)
                {
                    quests.Add(quest);
                }
            }

            var rt = _questBodyTransform.gameObject.GetComponent<RectTransform>();
            // The height leaves two extra rows of space. Example: QuestYOffset 100 and 3 quests
            // give h = 500; the width is fixed at 420.
            var h = QuestYOffset * (quests.Count + 2);
            rt.sizeDelta = new Vector2(420, h);


            // h / 2 is integer division. Example: h = 500 gives startY = 250 - 150 = 100, so the
            // items sit at 100, 0 and -100, with 1.5 rows of space above and below.
            var startY = (h / 2) - QuestYOffset * 1.5f;
            try
            {
                var rect = Cache.FromCache<ScrollRect>("DockingContainer");
                // 1 scrolls the view to the top.
                rect.verticalNormalizedPosition = 1;

                var count = 0;
                foreach (var quest in quests)
                {
                    if (quest.IsCompleted())
                    {
                        count++;
                    }
                    var questItem = (GameObject)Instantiate(QuestItemPrefub);
                    questItem.transform.SetParent(_questBodyTransform);
                    // The local position is set after SetParent, so it replaces whatever position
                    // the instance kept from being reparented.
                    questItem.transform.localPosition = new Vector3(0, startY, 0);
                    questItem.GetComponent<QuestItem>().RefreshQuest(quest);
                    startY -= QuestYOffset;
                }
            }
            catch (System.Exception ex)
            {
                // The exception is only logged, and items created before the failure stay in the
                // list.
                Debug.LogException(ex);
            }
        }
    }
}
