/*
 * Base behaviour that lazily creates and keeps a ComponentCache for itself and caches its
 * RectTransform lookup. This saves subclasses from repeating GetComponent calls.
 */
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Behaviours
{
    public class CachedBehaviour : MonoBehaviour
    {
        private ComponentCache _cache;
	    private RectTransform _rectTransform;

	    public ComponentCache Cache
        {
            get
            {
                return _cache ?? (_cache = new ComponentCache(this));
            }
        }

	    public RectTransform Rectangle
	    {
		    get
		    {
			    if (_rectTransform == null)
			    {
				    _rectTransform = GetComponent<RectTransform>();
			    }
			    return _rectTransform;
		    }
	    }
    }
}
