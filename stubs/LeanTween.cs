// Stand-in for the LeanTween tweening library: the calls the scripts make, done plainly.
using System.Collections;
using UnityEngine;

public static class LeanTween
{
    /// <summary>Moves the object to the position over that time, frame by frame.</summary>
    public static void move(GameObject gameObject, Vector3 to, float time) => Engine.StartRoutine(null, Move(gameObject, to, time));

    static IEnumerator Move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.position;
        for (float t = 0; t < time && gameObject;)
        {
            yield return null;
            t += Time.deltaTime;
            gameObject.transform.position = Vector3.Lerp(from, to, t / time);
        }
    }
}

/// <summary>A rect that tweens can animate; only its rect is read.</summary>
public class LTRect
{
    public Rect rect;
    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}
