/*
 * Turns a horizontal ScrollRect into a paged gallery that snaps to its children. Refresh caches
 * the ScrollRect and records one snap anchor per child, so it must run before dragging or Update
 * use _scroll. OnEndDrag keeps a minimum fling speed and arms snapping. Update then stops the
 * scroll at the first moment the content is within Distance of an anchor, and glides the content
 * the rest of the way at the captured speed.
 */
using System.Collections.Generic;
using Assets.Game.Controls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Gallery : FrameBase, IBeginDragHandler, IEndDragHandler
{
    private ScrollRect _scroll;
    public float Distance = 50.0f;
    public float IntervalWidth = 100.0f;
    public float MinVelocity = 300.0f;
    private float _interval = 0.0f;
    private List<float> _anchors = new List<float>();
    private bool needSnap = false;
    private float velocity = 0.0f;
    private Vector2? target;

    public override void Refresh()
    {
        _scroll = GetComponent<ScrollRect>();

        // The anchors are scaled by content.localScale.x. With scale 1, IntervalWidth 100 and a
        // child at x 400, the anchor is 500. The content then snaps to x -500 once its x is
        // between -550 and -450.
        _interval = _scroll.content.localScale.x * this.IntervalWidth;

        _anchors.Clear();
            
        foreach (Transform child in _scroll.content)
        {
            var rect = child.GetComponent<RectTransform>();
                
            _anchors.Add(rect.anchoredPosition.x * _scroll.content.localScale.x + _interval);
        }
    }

    public void Update()
    {
        if (this.needSnap)
        {
            // All anchors are checked; if several are within Distance in one frame, the last in
            // child order becomes the target.
            foreach (var anchor in _anchors)
            {
                if (Mathf.Abs(_scroll.content.anchoredPosition.x*-1 - anchor) <= this.Distance)
                {
                    this.velocity = Mathf.Abs(_scroll.velocity.x);

                    _scroll.StopMovement();

                    this.needSnap = false;

                    this.target = new Vector2(anchor * -1, 0);

                    Debug.Log(this.target);
                    Debug.Log(this.velocity);
                }
            }
        }
        else if (this.target != null)
        {
            // Moves at the speed captured when snapping started, clearing target once the exact
            // position is reached.
            _scroll.content.anchoredPosition = Vector2.MoveTowards(_scroll.content.anchoredPosition, this.target.Value, velocity * Time.deltaTime);
            if (_scroll.content.anchoredPosition == this.target.Value)
            {
                this.target = null;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Slow releases are raised to MinVelocity in the drag direction; with MinVelocity 300, an
        // x velocity of 120 becomes 300, and an x velocity of 0 becomes -300.
        if (Mathf.Abs(_scroll.velocity.x) < this.MinVelocity)
            _scroll.velocity = new Vector2(this.MinVelocity * (_scroll.velocity.x > 0 ? 1 : -1), 0);
        this.needSnap = true;
    }
}
