/*
 * Checks the screen size every frame and raises OnRotate, with null event arguments, whenever the
 * width or height differs from the last size seen, e.g. after turning from portrait to landscape.
 */
using System;
using UnityEngine;

public class RotationController : MonoBehaviour
{
    private Vector2 _screenSize;
    public event EventHandler OnRotate;

    private void Start()
    {
        _screenSize = new Vector2(Screen.width, Screen.height);
    }

    private void Update()
    {
        // Any resize fires the event, not only a rotation; the stored size is updated first, so
        // one change fires once.
        if (Screen.width != _screenSize.x || Screen.height != _screenSize.y)
        {
            _screenSize = new Vector2(Screen.width, Screen.height);
            if (OnRotate != null)
            {
                OnRotate(this, null);
            }
        }
    }
}
