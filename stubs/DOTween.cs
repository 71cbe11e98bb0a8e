// Stand-in for the DOTween library: linear tweens, run as coroutines of a hidden MonoBehaviour.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public class Tween
{
    internal float duration, delay;
    Action onComplete;
    public Tween SetDelay(float seconds) { delay = seconds; return this; }
    public Tween OnComplete(Action action) { onComplete = action; return this; }

    // Delay and start value are read on later frames.
    internal IEnumerator Play(Func<Action<float>> begin)
    {
        Action<float> apply = null;
        float played = 0;
        do
        {
            yield return null;
            played += Time.deltaTime;
            if (played >= delay) (apply ??= begin())(Math.Min(1, (played - delay) / duration));
        }
        while (played < delay + duration);
        onComplete?.Invoke();
    }
}

public class Sequence : Tween
{
    public Sequence Append(Tween tween)
    {
        tween.delay += duration;
        duration = tween.delay + tween.duration;
        return this;
    }
}

public static class DOTween
{
    static MonoBehaviour runner;
    public static Sequence Sequence() => Play(new Sequence(), () => p => { });

    internal static T Play<T>(T tween, Func<Action<float>> begin) where T : Tween
    {
        if (runner == null) runner = new GameObject("[DOTween]").AddComponent<MonoBehaviour>();
        runner.StartCoroutine(tween.Play(begin));
        return tween;
    }
}

public static class ShortcutExtensions
{
    static Tween Play(Func<Action<float>> begin, float duration) => DOTween.Play(new Tween { duration = duration }, begin);
    static Tween To(Func<float> get, Action<float> set, float to, float duration) => Play(() => { var from = get(); return p => set(from + (to - from) * p); }, duration);
    static Tween To(Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration) => Play(() => { var from = get(); return p => set(from * (1 - p) + to * p); }, duration);

    public static Tween DOMoveX(this Transform t, float to, float duration) => To(() => t.position.x, x => t.position.x = x, to, duration);
    public static Tween DOMoveY(this Transform t, float to, float duration) => To(() => t.position.y, y => t.position.y = y, to, duration);
    public static Tween DOMoveZ(this Transform t, float to, float duration) => To(() => t.position.z, z => t.position.z = z, to, duration);
    public static Tween DOLocalMove(this Transform t, Vector3 to, float duration) => To(() => t.position, v => t.position = v, to, duration);
    /// <summary>
    /// Moves the transform directly, unlike DOTween, which moves the Rigidbody's position.
    /// </summary>
    public static Tween DOMove(this Rigidbody body, Vector3 to, float duration) => body.transform.DOLocalMove(to, duration);
    public static Tween DORotate(this Rigidbody body, Vector3 to, float duration) => To(() => body.transform.eulerAngles, v => body.transform.eulerAngles = v, to, duration);
    public static Tween DOFade(this Image image, float to, float duration) => To(() => image.color.a, a => image.color.a = a, to, duration);

    /// <summary>
    /// Ignores vibrato, randomness and fadeOut and jumps to a fresh random offset each frame,
    /// restoring the start angles at the end, unlike DOTween, whose shake uses those settings.
    /// </summary>
    public static Tween DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut) => Play(() =>
    {
        var from = t.eulerAngles;
        return p => t.eulerAngles = p < 1 ? from + UnityEngine.Random.insideUnitSphere * strength : from;
    }, duration);
}
