/*
 * Ramps the sibling AudioSource volume linearly from From to To over FadeTime seconds, then sets
 * To, optionally stops playback, and removes or disables itself.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioFader : MonoBehaviour {

    AudioSource s;
    public bool StopOnEnd = false;
    public float From = 0f;
    public float To = 0f;

    public bool DestroyOnEnd = true;
    public float FadeTime = 1.5f;
    float timer;

    void Start()
    {
        s = GetComponent<AudioSource>();
        s.volume = From;
        enabled = true;
    }
    void Update()
    {
        // Uses fixedDeltaTime when deltaTime is zero, so a fade keeps running while time scale is
        // 0.
        Process((Time.deltaTime == 0) ? Time.fixedDeltaTime : Time.deltaTime);
    }

    void Process(float delta)
    {
        if(timer > FadeTime)
        {
            s.volume = To;

            if (StopOnEnd)
                s.Stop();

            if (DestroyOnEnd)
                Destroy(this);
            else
                enabled = false;
        }
        else
        {
            s.volume = Mathf.Lerp(From, To, timer / FadeTime);
            timer += delta;
        }
    }
}
