/*
 * Static helpers for legacy Animation states. They stretch a state so it plays over a chosen
 * duration, forward or backward. Coroutines then wait on that state, yielding once per frame,
 * until it stops playing or passes a normalized time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ixlerix;

namespace Ixlerix {
    public class Animations {
        public static IEnumerator PlayAnimationAndWait(Animation animation, string name, float duration, bool reverse)
        {
            // Speed is clip length divided by the wanted duration, so a 2 s clip played over 0.5 s
            // runs at speed 4. Reverse negates the speed and starts at normalizedTime 1, so the
            // state runs back toward 0.
            float speed = animation[name].length / duration;
            animation[name].normalizedTime = reverse ? 1 : 0;
            animation[name].speed = reverse ? speed*-1 : speed;
            animation.CrossFade(name);
            while (animation.IsPlaying(name))
            {
                yield return new WaitForEndOfFrame();
            }

        }

        public static void TransitionScaleState(Animation ani, string name, bool reverse)
        {
            float duration = GameController.instance.transitionDuration;
            ScaleAnimationState(ani, name, duration, reverse);
        }

        /// <summary>
        /// Only sets the speed and the start position, using the same length / duration rule as
        /// PlayAnimationAndWait; it does not start playback.
        /// </summary>
        public static void ScaleAnimationState(Animation ani, string name, float dur, bool reverse)
        {
            float length = ani[name].length;
            ani[name].speed = (reverse ? -1 : 1) * (length / dur);
            ani[name].normalizedTime = reverse ? 1 : 0;
        }

        public static IEnumerator WaitForAnimationRatio(Animation ani, string name, float actRatio)
        {
            // Ends once normalizedTime passes actRatio or the state stops playing. In reverse,
            // normalizedTime only falls, so only the stop can end the wait.
            while (ani[name].normalizedTime <= actRatio && ani.IsPlaying(name))
            {
                yield return new WaitForEndOfFrame();
            }
        }

        public static IEnumerator WaitForAnimationEnd(Animation animation, string name)
        {
            while (animation.IsPlaying(name))
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
