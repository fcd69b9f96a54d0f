// Stand-in for DOTween (DG.Tweening): sequences of intervals and callbacks, timed on EngineLoop's frame clock; nothing is tweened.
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Sequence
    {
        const double Epsilon = 1e-9;
        readonly List<(double at, TweenCallback callback)> steps = new List<(double, TweenCallback)>();
        double length;
        int done;
        internal double start;
        internal object id;

        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add((length, callback));
            return this;
        }

        public Sequence SetId(object id)
        {
            this.id = id;
            return this;
        }

        internal void RunUntil(double elapsed)
        {
            while (done < steps.Count && steps[done].at <= elapsed + Epsilon) steps[done++].callback();
        }

        internal bool Finished(double elapsed) => done == steps.Count && elapsed + Epsilon >= length;
    }

    public static class DOTween
    {
        static readonly List<Sequence> sequences = new List<Sequence>();

        public static Sequence Sequence()
        {
            var s = new Sequence { start = UnityEngine.EngineLoop.Time };
            sequences.Add(s);
            return s;
        }

        /// <summary>
        /// The complete flag is ignored here: matching sequences are dropped without running their
        /// remaining callbacks, whereas DOTween with complete set to true completes them first.
        /// </summary>
        public static int Kill(object targetOrId, bool complete)
        {
            return sequences.RemoveAll(s => Equals(s.id, targetOrId));
        }

        internal static void Advance(double now)
        {
            foreach (Sequence s in sequences.ToArray())
            {
                if (!sequences.Contains(s)) continue;
                double elapsed = now - s.start;
                s.RunUntil(elapsed);
                if (s.Finished(elapsed)) sequences.Remove(s);
            }
        }

        internal static void Clear() => sequences.Clear();
    }
}
