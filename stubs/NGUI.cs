// Stand-in for NGUI, a Unity plug-in that no registry serves: only the members that src/ and the
// start call. Widgets hold what they show; a tween keeps how it was last played.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIButton : MonoBehaviour
{
    public Action onClick;

    // A press reaches the handler only while the button is enabled.
    public void Press()
    {
        if (enabled)
            onClick();
    }
}

public class UITweener : MonoBehaviour
{
    // Null until played, then true when played forward and false when played back.
    public bool? forward;
    public void PlayForward() => forward = true;
    public void PlayReverse() => forward = false;
}

public class TweenPosition : UITweener { }

public class TweenScale : UITweener { }
