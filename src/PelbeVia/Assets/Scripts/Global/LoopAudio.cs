/*
 * Plays an AudioSource as a loop with a linear fade in and fade out, scaled against the volume the
 * source had at Start. PlayAudio and StopAudio only change the phase, rate and speed, while one
 * PlaySequence coroutine, started from OFF, applies them every frame. Phases go OFF, START, ON,
 * then STOP and back to OFF. PlayAudio during STOP turns the fade around from the current level
 * without starting a second coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoopAudio : MonoBehaviour
{
    enum enumLoopAudioPhase
    {
        OFF,
        START,
        ON,
        STOP
    }
    
    private AudioSource             itsAudioSource;
    private float                   itsBaseVolume;
    
    /// <summary>
    /// Rate is the fraction of the base volume, from 0 to 1. Speed is its change per second.
    /// </summary>
    private float                   itsVolumeRate;
    private float                   itsVolumeSpeed;
    private enumLoopAudioPhase      itsPhase;
    
    private bool                    isActive;
    
    void Start()
    {
        itsAudioSource = GetComponent<AudioSource>();
        // The base volume is read once here, so every fade tops out at this level, and PlayAudio
        // needs this step to have run first.
        itsBaseVolume = itsAudioSource.volume;
    }

    public void PlayAudio(float theDelay)
    {
        switch(itsPhase)
        {
        case enumLoopAudioPhase.OFF:
            itsPhase = enumLoopAudioPhase.START;

            if (0f < theDelay)
            {
                itsVolumeRate = 0f;
                // A delay of 2 seconds gives speed 0.5, so at 60 frames a second the rate rises
                // about 0.0083 per frame and reaches 1 after 2 seconds.
                itsVolumeSpeed = 1f / theDelay;
            }
            else
            {
                itsVolumeRate = 1f;
                itsVolumeSpeed = 1f;
            }

            itsAudioSource.volume = itsBaseVolume * itsVolumeRate;

            StartCoroutine("PlaySequence");
            break;

        // The rate is kept here, so the fade up resumes from whatever level the fade out had
        // reached.
        case enumLoopAudioPhase.STOP:
            itsPhase = enumLoopAudioPhase.START;

            if (0f < theDelay)
            {
                itsVolumeSpeed = 1f / theDelay;
            }
            else
            {
                itsVolumeRate = 1f;
                itsVolumeSpeed = 1f;
            }

            itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
            break;
        }
    }

    public void StopAudio(float theDelay)
    {
        switch(itsPhase)
        {
        case enumLoopAudioPhase.START:
        case enumLoopAudioPhase.ON:
            itsPhase = enumLoopAudioPhase.STOP;
            if (0f < theDelay)
            {
                itsVolumeSpeed = 1f / theDelay;
            }
            else
            {
                // With no delay, the coroutine's next pass sets the volume to 0 and ends playback.
                itsVolumeRate = 0f;
                itsVolumeSpeed = 1f;
            }
            break;

        }
    }

    IEnumerator PlaySequence()
    {
        itsAudioSource.Play();
        isActive = true;
        
        while (isActive)
        {
            switch(itsPhase)
            {
            case enumLoopAudioPhase.START:
                itsVolumeRate += itsVolumeSpeed * Time.deltaTime;

                if (1f < itsVolumeRate)
                {
                    itsVolumeRate = 1f;
                    itsPhase = enumLoopAudioPhase.ON;
                }
                
                itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                break;

            case enumLoopAudioPhase.STOP:
                itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;

                if (itsVolumeRate < 0f)
                {
                    itsVolumeRate = 0f;
                    isActive = false;
                }
                
                itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                break;
            }

            // Skipping the yield once the rate reaches 0 lets the loop exit in the same frame,
            // stop the source and return to OFF.
            if (isActive)
            {
                yield return null;
            }
        }

        itsAudioSource.Stop();
        itsPhase = enumLoopAudioPhase.OFF;
    }
}
