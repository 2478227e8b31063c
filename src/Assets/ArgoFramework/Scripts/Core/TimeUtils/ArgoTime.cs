/*
 * Smooths frame time by keeping a ring buffer of recent Time.deltaTime samples, one slot per
 * target frame, or 60 slots when no target frame rate is set. Init sizes the buffer and takes a
 * first sample, and Update then adds one sample each frame. Once the buffer has been filled,
 * DeltaTime returns the buffer's average; until then it returns Unity's raw delta.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.TimeUtils
{
    /// <summary>
    /// Сглаживает фпс
    /// </summary>
    public class ArgoTime : Singleton<ArgoTime>, IArgoTimeManager
    {
        private float? avgFrameTime;
        private int counter;
        private int initializationCounter;

        private float[] lastFrameTimes = new float[0];

        protected override void Init(GameObject root)
        {
            lastFrameTimes = new float[Application.targetFrameRate <= 0 ? 60 : Application.targetFrameRate];
            Update();
        }

        private void Update()
        {
            if (lastFrameTimes.Length < 1 ) return;

            counter++;
            counter %= lastFrameTimes.Length;
            lastFrameTimes[counter] = Time.deltaTime;

            float sum = 0;
            for (int i = 0; i < lastFrameTimes.Length; i++)
                sum += lastFrameTimes[i];

            // Average is published only after Length warm-up calls, so empty zero slots never pull
            // it down; with 60 slots, calls 1-60 only count and call 61 sets avgFrameTime for the
            // first time.
            if (initializationCounter < lastFrameTimes.Length)
                initializationCounter++;
            else
                avgFrameTime = sum / lastFrameTimes.Length;
        }

        public static float DeltaTime
        {
            get
            {
                return Instance.avgFrameTime != null ? Instance.avgFrameTime.Value : Time.deltaTime;
            }
        }

        public static float FixedDeltaTime
        {
            get
            {
                return Time.fixedDeltaTime;
            }
        }

        public float GetDeltaTime()
        {
            return DeltaTime;
        }

        public float GetFixedDeltaTime()
        {
            return FixedDeltaTime;
        }
    }
}
