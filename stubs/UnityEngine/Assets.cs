// Stand-in for the Unity engine (UnityEngine): assets (TextAsset, Texture, Texture2D, Sprite,
// Material, AudioClip, AnimationClip) as Resources loads them.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset(string text)
        {
            _bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
        internal int _width;
        internal int _height;

        public int width
        {
            get { return _width; }
        }

        public int height
        {
            get { return _height; }
        }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height)
        {
            _pixels = new Color[width * height];
            for (int i = 0; i < _pixels.Length; i++)
            {
                _pixels[i] = Color.white;
            }
            _width = width;
            _height = height;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != _pixels.Length)
            {
                throw new ArgumentException("Array size must be width*height.");
            }
            Array.Copy(colors, _pixels, _pixels.Length);
        }

        /// <summary>
        /// Apply does nothing in this stub, unlike Unity, where it uploads the pixels set since the
        /// last call to the graphics card.
        /// </summary>
        public void Apply()
        {
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D _texture;
        private Rect _rect;

        internal Sprite(string name, Texture2D texture)
        {
            this.name = name;
            _texture = texture;
            _rect = new Rect(0f, 0f, texture.width, texture.height);
        }

        public Texture2D texture
        {
            get { return _texture; }
        }

        public Rect rect
        {
            get { return _rect; }
        }
    }

    public class Material : Object
    {
        internal Material(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioClip : Object
    {
        private readonly float _length;

        internal AudioClip(string name, float length)
        {
            this.name = name;
            _length = length;
        }

        public float length
        {
            get { return _length; }
        }
    }

    public sealed class AnimationClip : Object
    {
        private float _length = 1f;

        public AnimationClip()
        {
        }

        internal AnimationClip(string name, float length)
        {
            this.name = name;
            _length = length;
        }

        public float length
        {
            get { return _length; }
        }
    }
}
