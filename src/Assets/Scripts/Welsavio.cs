/*
 * A countdown timer that never ticks by itself. Callers advance it by calling DoUpdate each frame
 * or DoFixedUpdate each physics step, and IsDone reports when the accumulated time reaches
 * duration. Reset sets the elapsed time back to zero and can also set a new duration.
 */
using UnityEngine;

namespace Welsavio
{
    public class Timer
    {
        public float duration;
        private float currentTime;
        public Timer(float durationInSeconds)
        {
            duration = durationInSeconds;
        }
        public void Reset()
        {
            currentTime = 0f;
        }
        public void Reset(float newDuration)
        {
            duration = newDuration;
            currentTime = 0f;
        }
        public void DoUpdate()
        {
            currentTime += Time.deltaTime;
        }
        public void DoFixedUpdate()
        {
            currentTime += Time.fixedDeltaTime;
        }
        public bool IsDone()
        {
            // For example, a 5-second timer updated at 60 frames per second finishes after about
            // 300 DoUpdate calls.
            return currentTime >= duration;
        }
    }
}
