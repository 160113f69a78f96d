// Stand-in for the Unity engine (UnityEngine.UI): the UI components the code uses (Graphic, Image,
// Text, Selectable, Button, Slider, Scrollbar, ScrollRect, InputField, Shadow, Outline).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public class Image : Graphic
    {
        private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        /// <summary>
        /// Sets the size to the sprite's pixel rectangle as it is. Unity divides that rectangle by
        /// the image's pixels per unit, which comes from the sprite and its canvas, so the sizes
        /// differ when those units differ.
        /// </summary>
        public void SetNativeSize()
        {
            if (_sprite == null)
            {
                return;
            }
            ((RectTransform)transform).sizeDelta = _sprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            // Only the component's own flag counts here; Unity also returns false when an
            // enclosing CanvasGroup blocks interaction.
            return _interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [NonSerialized]
        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        // A left click on an active, enabled and interactable button invokes onClick.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable())
            {
                return;
            }
            _onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _minValue;
        private float _maxValue = 1f;
        private float _value;

        [NonSerialized]
        private SliderEvent _onValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                this.value = _value;
            }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                this.value = _value;
            }
        }

        // Clamped to minValue..maxValue; a change fires onValueChanged.
        public virtual float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, _minValue, _maxValue);
                if (clamped == _value)
                {
                    return;
                }
                _value = clamped;
                _onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        private float _value;
        private float _size = 0.2f;

        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp01(value); }
        }

        public float size
        {
            get { return _size; }
            set { _size = Mathf.Clamp01(value); }
        }
    }

    // The view is the content's parent rectangle (the viewport); positions are compared in its
    // space. Velocity moves the content each frame and decays, as Unity's inertia.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        private const float DecelerationRate = 0.135f;

        private RectTransform _content;
        private bool _vertical = true;
        private Scrollbar _verticalScrollbar;

        [NonSerialized]
        private Vector2 _velocity;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public bool vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public Scrollbar verticalScrollbar
        {
            get { return _verticalScrollbar; }
            set { _verticalScrollbar = value; }
        }

        public Vector2 velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        public void StopMovement()
        {
            _velocity = Vector2.zero;
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(); }
            set { SetNormalizedPosition(value); }
        }

        private RectTransform View
        {
            // Unity takes the view from the ScrollRect's viewport property, or from its own
            // rectangle when that property is unset, not from the content's parent.
            get { return _content != null && _content.parent is RectTransform parent ? parent : (RectTransform)transform; }
        }

        private void Bounds(out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            var view = View.rect;
            var rect = _content.rect;
            float scale = _content.localScale.y;
            viewMin = view.yMin;
            viewSize = view.height;
            // Only the content's y position and y scale enter here, and rotation is ignored,
            // whereas Unity measures the content's corners in the view's space.
            contentMin = _content.localPosition.y + rect.yMin * scale;
            contentSize = rect.height * scale;
        }

        private float GetNormalizedPosition()
        {
            if (_content == null)
            {
                return 0f;
            }
            float viewMin, viewSize, contentMin, contentSize;
            Bounds(out viewMin, out viewSize, out contentMin, out contentSize);
            if (contentSize <= viewSize)
            {
                return viewMin > contentMin ? 1f : 0f;
            }
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        private void SetNormalizedPosition(float value)
        {
            if (_content == null)
            {
                return;
            }
            float viewMin, viewSize, contentMin, contentSize;
            Bounds(out viewMin, out viewSize, out contentMin, out contentSize);
            float newContentMin = viewMin - value * (contentSize - viewSize);
            var position = _content.anchoredPosition;
            position.y += newContentMin - contentMin;
            _content.anchoredPosition = position;
        }

        private void LateUpdate()
        {
            if (_content == null)
            {
                return;
            }
            float dt = Time.unscaledDeltaTime;
            if (_velocity != Vector2.zero)
            {
                var v = new Vector2(_velocity.x, _vertical ? _velocity.y : 0f);
                // Content moves freely past the view's edges in this stub, whereas Unity's default
                // elastic movement pulls it back toward them.
                _content.anchoredPosition += v * dt;
                _velocity = v * (float)Math.Pow(DecelerationRate, dt);
                if (_velocity.x * _velocity.x + _velocity.y * _velocity.y < 1f)
                {
                    _velocity = Vector2.zero;
                }
            }
            if (_verticalScrollbar != null)
            {
                float viewMin, viewSize, contentMin, contentSize;
                Bounds(out viewMin, out viewSize, out contentMin, out contentSize);
                _verticalScrollbar.size = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
                _verticalScrollbar.value = verticalNormalizedPosition;
            }
        }
    }

    public class InputField : Selectable
    {
        private string _text = string.Empty;
        private Text _textComponent;

        public Text textComponent
        {
            get { return _textComponent; }
            set { _textComponent = value; }
        }

        // Shown through textComponent, as Unity's field does.
        public string text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                if (_textComponent != null)
                {
                    _textComponent.text = _text;
                }
            }
        }
    }

    public class Shadow : MonoBehaviour
    {
        private Color _effectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return _effectColor; }
            set { _effectColor = value; }
        }
    }

    public class Outline : Shadow
    {
    }
}
