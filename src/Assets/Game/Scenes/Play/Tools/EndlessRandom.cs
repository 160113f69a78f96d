/*
 * Returns array elements in random order with no repeats until every element has been used, then
 * starts a new round. The seeded System.Random makes the sequence repeat for the same seed.
 */
using System;

namespace Assets.Game.Scenes.Play.Tools
{
    public class EndlessRandom<T>
    {
        private Random _rnd;
        private T[] _array;
        private bool[] _exists;
        private int _existsCount;
        private int _lastIndex;

        public EndlessRandom(T[] array, int seed)
        {
            _rnd = new Random(seed);
            _array = array;
            if (_array.Length == 0)
            {
                // An empty array is rejected, because GetNextRandom could never find a free index.
                throw new ArgumentOutOfRangeException();
            }
            ClearRandom();
        }

        private void ClearRandom()
        {
            _exists = new bool[_array.Length];
            _existsCount = 0;
        }

        public T GetNextRandom()
        {
            // Example: with 3 elements, the 4th call starts a new round, and the element returned
            // last may come out first again.
            if (_existsCount == _exists.Length)
            {
                ClearRandom();
            }
            // Draws until it hits an unused index, so later draws in a round may need several
            // tries.
            do
            {
                _lastIndex = _rnd.Next(0, _exists.Length);
            } while (_exists[_lastIndex]);
            _exists[_lastIndex] = true;
            _existsCount++;
            return _array[_lastIndex];
        }
    }
}
