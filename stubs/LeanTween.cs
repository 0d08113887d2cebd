// Stand-in for the LeanTween tweening library (not its code): a tween sets its end value at once.
using UnityEngine;

public enum LeanTweenType
{
    easeInOutBack,
    easeOutBack
}

public class LTDescr
{
    public LTDescr setEase(LeanTweenType easeType)
    {
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        rectTrans.localPosition = to;
        return new LTDescr();
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        gameObject.transform.localScale = to;
        return new LTDescr();
    }
}
