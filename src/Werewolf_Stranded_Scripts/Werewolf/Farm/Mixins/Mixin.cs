using System;

namespace Werewolf.Farm.Mixins
{
    public static class Mixin
    {
        /// <summary>
        /// Runs the action on the value and returns the value.
        /// </summary>
        public static T Tap<T>(T value, Action<T> action)
        {
            action(value);
            return value;
        }
    }
}
