using UnityEngine;

/// <summary>
/// A moving platform of a level: once played it goes from where it stands out by offset and
/// back again, once every period seconds.
/// </summary>
public class Platform : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, 0, 5);
    public float period = 4f;

    Vector3 startPosition;
    float t;
    bool playing;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    public void play()
    {
        t = 0;
        playing = true;
    }

    public void resetAndStop()
    {
        playing = false;
        t = 0;
        transform.localPosition = startPosition;
    }

    void FixedUpdate()
    {
        if (!playing) return;
        t += Time.fixedDeltaTime;
        // 0 at the start, 1 (the full offset) at half the period, 0 again at the end of it.
        float k = 0.5f * (1 - Mathf.Cos(2 * Mathf.PI * t / period));
        transform.localPosition = startPosition + k * offset;
    }
}
