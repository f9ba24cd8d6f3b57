/*
 * Stand-in for the game's Android activity, reached through Unity's AndroidJavaClass and
 * AndroidJavaObject. Ads, leaderboard, sign-in, reminders and payment are not rebuilt: every call
 * prints "activity: METHOD ARGS". The video ad is a stand-in that ends at once.
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(string.Join(" ", new object[] { "activity:", methodName }.Concat(args)));
            if (methodName == "showVideo")
            {
                // As the real activity does through Unity's messages, on the next frame.
                Player.nextFrame.Add(() =>
                {
                    foreach (GameObject receiver in Player.objects.Where(o => o.activeInHierarchy && Player.Receives(o, "VideoReward")).ToList())
                    {
                        receiver.SendMessage("VideoReward", "OK");
                    }
                });
            }
        }

        /// <summary>Only videoAdIsReady answers: VIDEO_AD_READY, "true" when it is unset.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return methodName == "videoAdIsReady" ? (T)(object)(Environment.GetEnvironmentVariable("VIDEO_AD_READY") ?? "true") : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName) where T : class =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject() as T : null;
    }
}
