// Stand-in plumbing shared by the platform SDK stand-ins: runs their answers on a later frame of the Unity loop.
using System;
using System.Collections;
using UnityEngine;

namespace SdkStandIns
{
    internal class Later : MonoBehaviour
    {
        static Later runner;

        /// <summary>Runs the answers one after another, each on its own later frame.</summary>
        public static void Run(params Action[] answers)
        {
            if (runner == null || runner.gameObject == null)
            {
                var go = new GameObject("SdkStandIns");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<Later>();
            }
            runner.StartCoroutine(next(answers));
        }

        static IEnumerator next(Action[] answers)
        {
            foreach (var answer in answers)
            {
                yield return null;
                answer();
            }
        }
    }
}
