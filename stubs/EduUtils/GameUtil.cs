// Stand-in for the maker's EduUtils library, namespace EduUtils.GameUtil: Randomizer and its rules,
// worked out from their callers in src/.
using System;
using System.Collections.Generic;
using EduUtils.GameUtil.RandomizerRules;

namespace EduUtils.GameUtil
{
    /// <summary>The default rule: draws each value of min..max once until Reset.</summary>
    public class RandomizerRule
    {
        protected int min, max, last = -1;
        readonly List<int> left = new List<int>();

        internal void Init(int min, int max)
        {
            this.min = min;
            this.max = max;
            Reset();
        }

        public virtual bool hasNumbersLeft() => left.Count > 0;

        public virtual void Reset()
        {
            left.Clear();
            for (int i = min; i <= max; i++) left.Add(i);
        }

        /// <summary>The value drawn last.</summary>
        public int getLastBlock() => last;

        internal virtual int Draw()
        {
            int i = UnityEngine.Random.Range(0, left.Count);
            last = left[i];
            left.RemoveAt(i);
            return last;
        }
    }

    public class Randomizer
    {
        public RandomizerRule randomRule;
        readonly bool autoReset;

        /// <summary>Draws from min to max, max included.</summary>
        public Randomizer(int min, int max, bool autoReset = true) : this(new RandomizerRule(), min, max, autoReset) { }

        /// <summary>Draws indices of items.</summary>
        public Randomizer(Array items, bool autoReset = true) : this(0, items.Length - 1, autoReset) { }

        Randomizer(RandomizerRule rule, int min, int max, bool autoReset)
        {
            randomRule = rule;
            this.autoReset = autoReset;
            rule.Init(min, max);
        }

        public static Randomizer CreateRandomizer<TRule>(Array items, bool autoReset) where TRule : RandomizerRule, new() =>
            new Randomizer(new TRule(), 0, items.Length - 1, autoReset);

        public int getRandom() => getRandom(autoReset);

        /// <summary>When no value is left, refills the rule if reset, and otherwise throws.</summary>
        public int getRandom(bool reset)
        {
            if (!randomRule.hasNumbersLeft())
            {
                if (!reset) throw new InvalidOperationException("Randomizer has no numbers left");
                randomRule.Reset();
            }
            return randomRule.Draw();
        }
    }
}

namespace EduUtils.GameUtil.RandomizerRules
{
    /// <summary>Draws any value but the last one drawn, and never runs out.</summary>
    public class SemiRandom : RandomizerRule
    {
        public override bool hasNumbersLeft() => true;

        internal override int Draw()
        {
            int value;
            do value = UnityEngine.Random.Range(min, max + 1);
            while (value == last && max > min);
            return last = value;
        }
    }
}
