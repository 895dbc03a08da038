using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a new run: a clear engine and the game's statics at their start values.</summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Host.Reset();
            foreach (Type type in typeof(LOGOS).Assembly.GetTypes())
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
                if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
            }
        }

        protected static void AssertNoException()
        {
            Assert.DoesNotContain(Host.log, line => line.StartsWith("Exception"));
        }
    }
}
