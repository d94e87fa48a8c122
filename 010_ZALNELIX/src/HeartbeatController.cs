/*
 * Animates a heartbeat by driving the emission rate of the ParticleSystem on this object and the
 * playback speed of its Animator. Start sets both to zero. AnimationStart turns the animation on
 * and sets AnimatePulse. EnableEmitter and DisableEmitter tween the emission rate between MinRate
 * and MaxRate over 0.5 s through iTween, which calls ApplyRate by name on each update. When the
 * fade-out ends, AnimationEnded stops the animator, but only once AnimatePulse has been cleared
 * from outside.
 */
using UnityEngine;

public class HeartbeatController : MonoBehaviour
{
    public float MinRate = 0;
    public float MaxRate = 300;
    public bool AnimatePulse = false;

    private ParticleSystem heartBeatParticles;
    private Animator heartBeatAnimator;

    // Use this for initialization
    void Start()
    {
        transform.GetComponent<ParticleSystem>().emissionRate = 0;
        heartBeatAnimator = transform.GetComponent<Animator>();
        heartBeatAnimator.speed = 0;
        heartBeatParticles = transform.GetComponent<ParticleSystem>();
    }

    private void EnableEmitter()
    {
        // iTween finds "ApplyRate" and "AnimationEnded" by string on this GameObject. Renaming
        // either method quietly breaks the tween callbacks.
        iTween.ValueTo(gameObject, iTween.Hash("from", MinRate, "to", MaxRate, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "ApplyRate"));
    }

    private void DisableEmitter()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", MaxRate, "to", MinRate, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "ApplyRate", "oncomplete", "AnimationEnded"));
    }

    /// <summary>
    /// Zeroes the speed only when AnimatePulse is false. StartControlScript clears that flag before
    /// leaving the menu.
    /// </summary>
    private void AnimationStop()
    {
        if (!AnimatePulse)
        {
            heartBeatAnimator.speed = 0;
        }
    }

    /// <summary>
    /// Speed 1 plays the animator clips at their normal rate.
    /// </summary>
    public void AnimationStart()
    {
        heartBeatAnimator.speed = 1;
        AnimatePulse = true;
    }

    /// <summary>
    /// Изменение скорости создания эмиттеров
    /// </summary>
    /// <param name="rate">Интенсивность пульса</param>
    private void ApplyRate(float rate)
    {
        heartBeatParticles.emissionRate = rate;
    }

    /// <summary>
    /// Метод, вызываемый по окончанию пульса
    /// </summary>
    private void AnimationEnded()
    {
        if (!AnimatePulse)
        {
            AnimationStop();
        }
    }
}
